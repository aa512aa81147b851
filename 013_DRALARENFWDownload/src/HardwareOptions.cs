/*
 * Holds an instrument's hardware option settings and refreshes them from configuration table
 * fragments. ConfigTableSegmentReceived is the entry point for each fragment. It first records
 * whether the fragment contains the gas identifier text. It then resets the reader's errors, has
 * the reader parse the fragment for InstrumentType and takes the reader's HardwareOptionsData as
 * the current data. Finally it raises UnkwownInstrumentParameterEvent when the reader reports
 * invalid mnemonics, invoking on a form's thread if needed. The integer properties expose each
 * enum field of that data, and their setters ignore values the matching enum does not define.
 */
using System;
using DRALAREN.PelsaRa.HardwareConfiguration;
using Torsano.Elan.CommandClient;
using CommonControls;
using ConfigTablePelsaRa = DRALAREN.PelsaRa.HardwareConfiguration.ConfigTableReader;
using AltGasValue = DRALAREN.PelsaRa.HardwareConfiguration.AltGasValue;
using AuxGasFlowControlValue = DRALAREN.PelsaRa.HardwareConfiguration.AuxGasFlowControlValue;
using ChillerContactValue = DRALAREN.PelsaRa.HardwareConfiguration.ChillerContactValue;
using ExhaustFanContactValue = DRALAREN.PelsaRa.HardwareConfiguration.ExhaustFanContactValue;
using MakeupGasValue = DRALAREN.PelsaRa.HardwareConfiguration.MakeupGasValue;
using PlasmaGasFlowControlValue = DRALAREN.PelsaRa.HardwareConfiguration.PlasmaGasFlowControlValue;
using PlasmaStopValue = DRALAREN.PelsaRa.HardwareConfiguration.PlasmaStopValue;
using RoughingPumpSpeedContactValue = DRALAREN.PelsaRa.HardwareConfiguration.RoughingPumpSpeedContactValue;
using RoughingPumpValue = DRALAREN.PelsaRa.HardwareConfiguration.RoughingPumpValue;
using TurboPumpValue = DRALAREN.PelsaRa.HardwareConfiguration.TurboPumpValue;

namespace DRALAREN.FWDownload
{
    public class HardwareOptions
    {
        #region Fields
        /// <summary>
        /// Searched for in every received fragment; one match anywhere sets
        /// ExpectedMneumonicsPresent for the rest of this object's life.
        /// </summary>
        private const string GasIdPnenomic = "gasxx";
        private readonly ConfigTablePelsaRa _configTableReader;
        /// <summary>
        /// Not readonly because every received fragment replaces it with the reader's data, so
        /// values set through the properties before a fragment arrives do not survive it.
        /// </summary>
        private HardwareOptionsData _hardwareOptionsData;
        /// <summary>
        /// Sticky flag: DetermineGasIdPresent only ever turns it on.
        /// </summary>
        private bool _isGasIdInCfgTable;
        #endregion

        #region Operations
        public HardwareOptions()
            {
            // Passed to ReadConfiguration on every fragment, so it must be set before fragments
            // arrive if 1 is not wanted.
            InstrumentType = 1;
            _hardwareOptionsData = new HardwareOptionsData();
            _configTableReader = new ConfigTablePelsaRa();
            }
        #endregion

        #region Properties
        public HardwareOptionsData Data => _hardwareOptionsData;

        private static bool IsPelsaRaInstrument(string installedInstrumentFamily)
        {
            // Both comparisons trim, so " 350 " matches; a null argument would throw here, which
            // DetermineChBOption prevents by checking first.
            return installedInstrumentFamily.Trim() == "300" ||
                installedInstrumentFamily.Trim() == "350";
        }

        private static bool DetermineChBOption(string installedType, string installedFamily)
        {
            // Null or empty values from the registry give false before Trim could throw on null.
            if (string.IsNullOrEmpty(installedType) || string.IsNullOrEmpty(installedFamily))
            {
                return false;
            }
            ModelValue installedModel;
            // True only for model Q on a 300 or 350 family, e.g. ("Q", "350") gives true and ("Q",
            // "200") gives false; Enum.TryParse is case-sensitive here and also accepts numeric
            // text.
            return Enum.TryParse(installedType.Trim(), out installedModel) && (installedModel == ModelValue.Q) && IsPelsaRaInstrument(installedFamily);
        }

        /// <summary>
        /// Every setter below follows this pattern: an integer with no matching enum member is
        /// dropped and the previous value stays, e.g. setting 99 when no member has that value
        /// changes nothing.
        /// </summary>
        public int TurboPumpType
            {
            get { return (int)_hardwareOptionsData.TurboPump; }
            set { if (Enum.IsDefined(typeof(TurboPumpValue), value)) {_hardwareOptionsData.TurboPump = (TurboPumpValue)value;} }
            }

        public int InstrumentType { get; set; }

        /// <summary>
        /// Recomputed from the registry on every read, not cached.
        /// </summary>
        public bool ChannelBGasOptionAvail => DetermineChBOption(PelsaraRegistry.GetInstrumentType(), PelsaraRegistry.GetInstrumentFamily());

        public int AltGasType
            {
            get { return (int)_hardwareOptionsData.AltGasType; }
            set { if (Enum.IsDefined(typeof(AltGasValue), value)) {_hardwareOptionsData.AltGasType = (AltGasValue)value;} }
            }


        public bool ExpectedMneumonicsPresent => _isGasIdInCfgTable;

        private void DetermineGasIdPresent(string configTableFragment)
        {
            if (_isGasIdInCfgTable) {return;}
            // Contains is ordinal and case-sensitive, so "GASXX" does not count as a match.
            _isGasIdInCfgTable = !string.IsNullOrEmpty(configTableFragment) && configTableFragment.Contains(GasIdPnenomic);
        }

        public int MakeupGasType
            {
            get { return (int)_hardwareOptionsData.MakeupGasType; }
            set { if (Enum.IsDefined(typeof(MakeupGasValue), value)) {_hardwareOptionsData.MakeupGasType = (MakeupGasValue)value;} }
            }

        public int AuxGasFlowControlType
            {
            get { return (int)_hardwareOptionsData.AuxGasFlowControlType; }
            set { if (Enum.IsDefined(typeof(AuxGasFlowControlValue), value)) {_hardwareOptionsData.AuxGasFlowControlType = (AuxGasFlowControlValue)value;} }
            }

        public int PlasmaGasFlowControlType
            {
            get { return (int)_hardwareOptionsData.PlasmaGasFlowControlType; }
            set { if (Enum.IsDefined(typeof(PlasmaGasFlowControlValue), value)) {_hardwareOptionsData.PlasmaGasFlowControlType = (PlasmaGasFlowControlValue)value;} }
            }

        public int GenericRoughingPumpSpeedContact
            {
            get { return (int)_hardwareOptionsData.GenericSpeedContact; }
            set { if (Enum.IsDefined(typeof(RoughingPumpSpeedContactValue), value)) {_hardwareOptionsData.GenericSpeedContact = (RoughingPumpSpeedContactValue)value;} }
            }

        public int ExhaustFanContactType
            {
            get { return (int)_hardwareOptionsData.ExhaustFanContact; }
            set { if (Enum.IsDefined(typeof(ExhaustFanContactValue), value)) { _hardwareOptionsData.ExhaustFanContact = (ExhaustFanContactValue) value;} }
            }

        public int ChillerContactType
            {
            get { return (int)_hardwareOptionsData.ChillerContact; }
            set { if (Enum.IsDefined(typeof(ChillerContactValue), value)) {_hardwareOptionsData.ChillerContact = (ChillerContactValue)value;} }
            }

        public int PlasmaStopType
            {
            get { return (int)_hardwareOptionsData.PlasmaStopSwitch; }
            set { if (Enum.IsDefined(typeof(PlasmaStopValue), value)) {_hardwareOptionsData.PlasmaStopSwitch = (PlasmaStopValue)value;} }
            }

        public int RoughingPumpType
            {
            get { return (int)_hardwareOptionsData.RoughingPump; }
            set { if (Enum.IsDefined(typeof(RoughingPumpValue), value)) {_hardwareOptionsData.RoughingPump = (RoughingPumpValue)value;} }
            }
        #endregion

         public delegate void UnkwownInstrumentParameter(HardwareOptions sender, string invalidMnemonics);

        public event UnkwownInstrumentParameter UnkwownInstrumentParameterEvent;

        public void ConfigTableSegmentReceived(object sender, StringEventArgs eConfigTableFragment)
            {
            // Checked on the raw fragment before parsing, so the flag does not depend on whether
            // the reader accepts the fragment.
            DetermineGasIdPresent(eConfigTableFragment.Value);

            // ResetErrors comes before ReadConfiguration on every fragment, and MnemonicCheck only
            // runs after the read, so the check sees the reader's state after this fragment.
            _configTableReader.ResetErrors();
            _configTableReader.ReadConfiguration(eConfigTableFragment.Value, InstrumentType);
            // Replaces any values set earlier through the properties.
            _hardwareOptionsData = _configTableReader.HardwareOptionsData;
            MnemonicCheck();
            }

        private void MnemonicCheck()
        {
            if (_configTableReader.HasInvalidMnemonics && UnkwownInstrumentParameterEvent != null)
            {
                // Target is the target of the last handler in the invocation list, so only that
                // handler decides whether the call is marshalled.
                if (UnkwownInstrumentParameterEvent.Target is System.Windows.Forms.Control delegateTarget)
                {
                    if (delegateTarget.InvokeRequired)
                    {
                        // Invoke blocks until all handlers run on the control's thread; the return
                        // stops a second, direct call below.
                        delegateTarget.Invoke(UnkwownInstrumentParameterEvent, this, _configTableReader.InvalidMnemonics);
                        return;
                    }
                }
                // Direct call on the current thread when no handler is a Control or no marshalling
                // is needed.
                UnkwownInstrumentParameterEvent(this, _configTableReader.InvalidMnemonics);
            }
        }
        }
}
