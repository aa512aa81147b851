/*
 * Compares configuration held by the software with what the instrument reports, building helper
 * objects per call and holding no state between calls.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class HardwareChecker
    {
        public bool ConfigurationTableHeadersMatch(OptionMap options, string configTableFromInstrument)
        {
            // Only the concatenated Model, PlasmaAux and VacuumManifold names from ToString(true)
            // take part, with PlasmaAux read from the stored option first.
            var configurationTable = new ConfigurationTable(configTableFromInstrument);
            return configurationTable.IsEqualTo(options.ToString(true));
        }

        public bool MakeupGasConfigurationMatches(string installDir, string configTableFromInsrument)
        {
            bool isMakeupGasOptionInstalled = false, isCellGasBInstalled = false;
            int elevation = 0;
            ConfigDatHelper.ReadOptions(installDir, ref isMakeupGasOptionInstalled, ref isCellGasBInstalled, ref elevation);

            var configTableReader = new ConfigTableReader();
            configTableReader.DetermineMakeupGasType(configTableFromInsrument);
            // The result depends on the makeup gas flag alone.
            return configTableReader.HardwareOptionsData.MakeupGasOptionInstalled == isMakeupGasOptionInstalled;
        }

        public static bool IsVacuumManifoldPneumatic(bool gamaInstalled, int mneumonicValue)
        {
            return ConfigDatHelper.IsVacuumManifoldPneumatic(gamaInstalled, mneumonicValue);
        }
    }
}
