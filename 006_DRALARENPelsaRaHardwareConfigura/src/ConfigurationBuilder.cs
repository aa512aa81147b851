/*
 * Static entry points that create a ConfigurationManager using one path for both template input
 * and output, then run a single build. Diagnostics always use the non-Freedom table folder.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigurationBuilder
    {
        public static void BuildConfiguration(bool isFreedomFirmware, OptionMap options, string pathName)
        {
            var configurationManager = new ConfigurationManager(isFreedomFirmware, pathName, pathName, new FileOperation());
            configurationManager.BuildConfiguration(options);
        }

        public static void BuildDiagnostics(OptionMap options, string pathName)
        {
            var configurationManager = new ConfigurationManager(false, pathName, pathName, new FileOperation());
            configurationManager.BuildDiagnostics(options);
        }

    }
}
