/*
 * Sets the writer's custom-configuration flag and turns any exception from that into FailWriteXml.
 */
using System;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Records in Pelsara.xml whether the downloaded configuration table was a custom one.
    /// </summary>
    public class SaveXmlCustomConfiguration : TimedAction
    {
        /// <summary>
        /// One second, so it adds one Update tick to a sequence's Timeout; Execute itself never
        /// waits.
        /// </summary>
        private const int SaveTimeout = 1;
        private readonly IPelsaraXmlWriter _pelsaraXmlWriter;
        private readonly bool _customConfigurationTable;

        public SaveXmlCustomConfiguration(IPelsaraXmlWriter pelsaraXmlWriter, bool customConfigurationTable)
        {
            _pelsaraXmlWriter = pelsaraXmlWriter;
            _customConfigurationTable = customConfigurationTable;
        }

        public override int Timeout
        {
            get { return SaveTimeout; }
        }

        public override ActionResultType Execute()
        {
            try
            {
                // Caught so the failure reaches Finished as FailWriteXml, which ActionSequence
                // reports with the settings-file message.
                _pelsaraXmlWriter.HasCustomConfigurationTable = _customConfigurationTable;
            }
            catch (Exception)
            {
                return ActionResultType.FailWriteXml;
            }
            return ActionResultType.Success;
        }
    }
}
