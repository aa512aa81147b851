/*
 * Fixed relative folder and file name for the generated configuration table.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigurationFile
    {
        public const string RelativePath = "FW Utility Files\\Configuration\\";
        public const string Name = "FW-ICPMS-AutoGen.fw";
    }
}
