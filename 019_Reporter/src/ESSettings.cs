/*
 * Reads two enhanced-security flags from the service locator on each access; nothing is cached, so
 * values track the current service settings.
 */
using DRALAREN.PelsaRa.ElanServices;

namespace Reporter
{
    public class ESSettings
    {
        public static bool IsQCSignoffEnabled
        {
            get
            {
                return ServiceLocator.EnhancedSecurityService.IsQCSignoffEnabled;
            }
        }

        public static bool IsChallengingEnabled
        {
            get
            {
                return ServiceLocator.EnhancedSecurityService.IsChallengingEnabled;
            }
        }

    }
}
