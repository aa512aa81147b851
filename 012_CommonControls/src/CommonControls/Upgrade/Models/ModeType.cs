/*
 * Pairs a Mode value with its display name; GasesInfoViewModel builds three of these: None with an
 * empty name, DRC and KED.
 */
using DRALAREN.PelsaRa.Utility;

namespace CommonControls.Upgrade.Models
{
    public class ModeType
    {
        private readonly Mode _modeType;
        private readonly string _modeName;

        public ModeType(Mode mode, string modeName)
        {
            _modeType = mode;
            _modeName = modeName;
        }

        public Mode Type
        {
            get { return _modeType; }
        }

        public string Name
        {
            get { return _modeName; }
        }
    }
}
