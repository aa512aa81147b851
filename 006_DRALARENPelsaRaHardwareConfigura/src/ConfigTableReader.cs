/*
 * Turns configuration-table text into a HardwareOptionsData record. Most options are found by
 * their mnemonic line, and one whitespace-separated token is read from it. ReadConfiguration
 * starts from a fresh record of defaults and runs one Determine step per option; an option whose
 * mnemonic is absent keeps its default. Token lookups pass through GetMnemonicIntValue or
 * GetMnemonicStrValue, then CommonGetMnemonicValue and GetMnemonicValidValue. A line with too few
 * tokens, or a non-integer where one is needed, appends the mnemonic to an error string shared
 * across calls. Only the constructor and ResetErrors clear that string.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigTableReader
    {
        /// <summary>
        /// Space-separated list of mnemonics that failed lookup. Because ReadConfiguration does not
        /// clear it, repeated reads can list the same mnemonic more than once.
        /// </summary>
        private string _invalidMnemonics;
        /// <summary>
        /// Replaced by a new instance on each ReadConfiguration call, so a reference taken from the
        /// property earlier keeps the old results.
        /// </summary>
        private HardwareOptionsData _hardwareOptionsData;

        public ConfigTableReader()
        {
            _invalidMnemonics = string.Empty;
            _hardwareOptionsData = new HardwareOptionsData();
        }

        /// <summary>
        /// Each mnemonic pairs with the zero-based token index of its value on the matching line.
        /// Token 0 is the word beginning with the mnemonic, so position 1 is the first value after
        /// it.
        /// </summary>
        public const string MakeupGasTypeMnemonic = "MKi";
        public const int MakeupGasIdentifierPosn = 1;

        public const string TurboPumpTypeMnemonic = "T0A";
        public const int TurboPumpIdentifierPosn = 8;

        public const string RoughingPumpTypeMnemonic = "R0T";
        public const int RoughingPumpIdentifierPosn = 3;
        private const int AnyPosnIfExists = 1;

        public const string GenericSpeedContactTypeMnemonic = "r0n";
        public const int GenericSpeedContactIdentifierPosn = 1;

        public const string ExhaustFanContactTypeMnemonic = "efc";
        public const int ExhaustFanContactIdentifierPosn = 1;

        public const string ChillerContactTypeMnemonic = "che";
        public const int ChillerContactIdentifierPosn = 1;

        public const string PlasmaStopTypeMnemonic = "psp";
        public const int PlasmaStopIdentifierPosn = 6;

        public const string PlasmaGasFlowControlTypeMnemonic = "PLo";
        public const int PlasmaGasFlowControlIdentifierPosn = 1;

        public const string AuxGasFlowControlTypeMnemonic = "AXi";
        public const int AuxGasFlowControlIdentifierPosn = 1;

        public const string AltGasTypeMnemonic = "OXi";
        public const int AltGasIdentifierPosn = 1;

        /// <summary>
        /// Only the presence of this mnemonic and VentStrapMnemonic is tested, with Contains
        /// anywhere in the text, so neither has a token position.
        /// </summary>
        public const string HighThroughputMnemonic = "VV1";

        public const string CellGasMFCMnemonic = "CAo";
        public const int CellGasMFCIdentifierPosn = 1;

        public const string VentStrapMnemonic = "cce";

        /// <summary>
        /// Exact integers that select the MFC or enabled variant; any other parsed value selects
        /// the alternative.
        /// </summary>
        private const int CellGasMFCEnabledConfigValue = 50348330;
        private const int PlasmaGasMfcConfigValue = 18730;
        private const int AuxGasMfcConfigValue = 50331950;

        /// <summary>
        /// True once any lookup has failed since construction or the last ResetErrors call.
        /// </summary>
        public bool HasInvalidMnemonics
        {
            get { return _invalidMnemonics.Length > 0; }
        }

        public string InvalidMnemonics
        {
            get { return _invalidMnemonics; }
        }

        public HardwareOptionsData HardwareOptionsData
        {
            get { return _hardwareOptionsData; }
        }

        /// <summary>
        /// The record is recreated first so nothing carries over from an earlier table. Each step
        /// writes a different field, and instrumentType affects only plasma gas, alt gas and vent
        /// strap.
        /// </summary>
        public void ReadConfiguration(string configTableString, int instrumentType)
        {
            _hardwareOptionsData = new HardwareOptionsData();
            DetermineTurboPumpType(configTableString);
            DetermineRoughingPumpType(configTableString);
            DetermineGenericSpeedContactType(configTableString);
            DetermineExhaustFanContactType(configTableString);
            DetermineChillerContactType(configTableString);
            DeterminePlasmaStopType(configTableString);
            DeterminePlasmaGasFlowControlType(configTableString, instrumentType);
            DetermineAuxGasFlowControlType(configTableString);
            DetermineMakeupGasType(configTableString);
            DetermineAltGasType(configTableString, instrumentType);
            DetermineHighThroughputType(configTableString);
            DetermineCellGasMFCType(configTableString);
            DetermineVentStrapType(configTableString, instrumentType);
        }

        private void DetermineVentStrapType(string configTableFragment, int instrumentType)
        {
            // Contains matches the text anywhere in the fragment, not only at a line start.
            // Enabled requires both the mnemonic and a Pelsara instrument.
            _hardwareOptionsData.VentStrapType = configTableFragment.Contains(VentStrapMnemonic)
                                                     ? (instrumentType == (int)InstrumentTypeValue.PelsaRa
                                                            ? VentStrapValue.PelsaraEnabled
                                                            : VentStrapValue.Disabled)
                                                     : VentStrapValue.Disabled;
        }

        /// <summary>
        /// An absent or unparsable CAo line leaves the Enabled default from HardwareOptionsData.
        /// When the line is present, only the exact CellGasMFCEnabledConfigValue keeps it Enabled.
        /// </summary>
        private void DetermineCellGasMFCType(string configTableFragment)
        {
            var value = 0;
            if (GetMnemonicIntValue(configTableFragment, CellGasMFCMnemonic, CellGasMFCIdentifierPosn, ref value))
            {
                _hardwareOptionsData.CellGasMFC = value == CellGasMFCEnabledConfigValue
                                                      ? CellGasMFCValue.Enabled
                                                      : CellGasMFCValue.Disabled;
            }
        }

        /// <summary>
        /// VV1 counts as found even inside a longer word or on any line of the text.
        /// </summary>
        private void DetermineHighThroughputType(string configTableFragment)
        {
            _hardwareOptionsData.HighThroughputSampleIntroSystemType =
                configTableFragment.Contains(HighThroughputMnemonic)
                    ? HighThroughputSampleIntroSystemValue.Installed
                    : HighThroughputSampleIntroSystemValue.NotInstalled;
        }

        /// <summary>
        /// Token 8 of the T0A line needs at least nine tokens on that line, or the mnemonic is
        /// recorded as invalid.
        /// </summary>
        private void DetermineTurboPumpType(string configTableFragment)
        {
            var value = 0;
            if (GetMnemonicIntValue(configTableFragment, TurboPumpTypeMnemonic, TurboPumpIdentifierPosn, ref value))
            {
                _hardwareOptionsData.TurboPump = GetTurboPumpType(value);
            }
        }

        /// <summary>
        /// Only -1 selects E; every other integer, including 0, selects L350.
        /// </summary>
        private static TurboPumpValue GetTurboPumpType(int pumpValue)
        {
            return pumpValue == -1 ? TurboPumpValue.E : TurboPumpValue.L350;
        }

        private void DetermineRoughingPumpType(string configTableFragment)
        {
            var value = 0;
            if (GetMnemonicIntValue(configTableFragment, RoughingPumpTypeMnemonic, RoughingPumpIdentifierPosn,
                                    ref value))
            {
                _hardwareOptionsData.RoughingPump = GetRoughingPumpType(value);
            }
        }

        /// <summary>
        /// An integer that is not a RoughingPumpValue member falls back to L40; a defined one is
        /// cast straight to its member.
        /// </summary>
        private static RoughingPumpValue GetRoughingPumpType(int pumpValue)
        {
            return !System.Enum.IsDefined(typeof(RoughingPumpValue), pumpValue)
                       ? RoughingPumpValue.L40
                       : (RoughingPumpValue)pumpValue;
        }

        private void DetermineGenericSpeedContactType(string configTableFragment)
        {
            var contactValue = 0;

            // Any r0n line with an integer at position 1 enables the contact whatever the number
            // is. A missing line leaves the Disabled default.
            if (GetMnemonicIntValue(configTableFragment, GenericSpeedContactTypeMnemonic,
                                    GenericSpeedContactIdentifierPosn, ref contactValue))
            {
                // Unlike ExhaustFan etc. the value of 0 here must mean Disabled because
                // existing config.dat files have no 'r0n' mnemonic  and so we deduce
                // that the option is absent!
                _hardwareOptionsData.GenericSpeedContact = RoughingPumpSpeedContactValue.Enabled;
            }
        }

        private void DetermineExhaustFanContactType(string configTableFragment)
        {
            var contactValue = 0;

            if (GetMnemonicIntValue(configTableFragment, ExhaustFanContactTypeMnemonic,
                                    ExhaustFanContactIdentifierPosn, ref contactValue))
            {
                _hardwareOptionsData.ExhaustFanContact = GetExhaustFanContactType(contactValue);
            }
        }

        /// <summary>
        /// Only bit 0 is tested: 5 (binary 101) gives Plasma and 4 gives RoughPump.
        /// </summary>
        private static ExhaustFanContactValue GetExhaustFanContactType(int contactValue)
        {
            int value = contactValue & 0x1;

            return value == 0x1 ? ExhaustFanContactValue.Plasma : ExhaustFanContactValue.RoughPump;
        }

        private void DetermineChillerContactType(string configTableFragment)
        {
            var contactValue = 0;

            if (GetMnemonicIntValue(configTableFragment, ChillerContactTypeMnemonic, ChillerContactIdentifierPosn,
                                    ref contactValue))
            {
                _hardwareOptionsData.ChillerContact = GetChillerContactType(contactValue);
            }
        }

        /// <summary>
        /// Only bit 0x8000 is tested: 0x8001 gives NormallyClosed and 0x7FFF gives NormallyOpen.
        /// </summary>
        private static ChillerContactValue GetChillerContactType(int contactValue)
        {
            int value = contactValue & 0x8000;

            return value == 0x8000 ? ChillerContactValue.NormallyClosed : ChillerContactValue.NormallyOpen;
        }

        /// <summary>
        /// Token 6 is read as text, so any word is accepted without parsing. A psp line with fewer
        /// than seven tokens is still recorded as invalid.
        /// </summary>
        private void DeterminePlasmaStopType(string configTableFragment)
        {
            var contactValue = "";

            if (GetMnemonicStrValue(configTableFragment, PlasmaStopTypeMnemonic, PlasmaStopIdentifierPosn, ref contactValue))
            {
                _hardwareOptionsData.PlasmaStopSwitch = GetPlasmaStopContactType(contactValue);
            }
        }

        /// <summary>
        /// An exact, case-sensitive "in1" gives ContactClosure; any other token gives IcmJumper.
        /// </summary>
        private static PlasmaStopValue GetPlasmaStopContactType(string contactValue)
        {
            return contactValue == "in1" ? PlasmaStopValue.ContactClosure : PlasmaStopValue.IcmJumper;
        }

        private void DeterminePlasmaGasFlowControlType(string configTableFragment, int instrumentType)
        {
            var value = 0;

            if (GetMnemonicIntValue(configTableFragment, PlasmaGasFlowControlTypeMnemonic,
                                    PlasmaGasFlowControlIdentifierPosn , ref value))
            {
                _hardwareOptionsData.PlasmaGasFlowControlType = GetPlasmaGasFlowControlType(value, instrumentType);
            }
        }

        /// <summary>
        /// Values other than the MFC constant split by instrument: Gama gets PfcPineCone and every
        /// other instrument gets PfcCopper.
        /// </summary>
        private static PlasmaGasFlowControlValue GetPlasmaGasFlowControlType(int value, int instrumentType)
        {
            return value == PlasmaGasMfcConfigValue
                       ? PlasmaGasFlowControlValue.Mfc
                       : ( instrumentType == (int)InstrumentTypeValue.Gama
                            ? PlasmaGasFlowControlValue.PfcPineCone
                            : PlasmaGasFlowControlValue.PfcCopper);
        }

        private void DetermineAuxGasFlowControlType(string configTableFragment)
        {
            var value = 0;

            if (GetMnemonicIntValue(configTableFragment, AuxGasFlowControlTypeMnemonic,
                                    AuxGasFlowControlIdentifierPosn , ref value))
            {
                _hardwareOptionsData.AuxGasFlowControlType = GetAuxGasFlowControlType(value);
            }
        }

        private static AuxGasFlowControlValue GetAuxGasFlowControlType(int value)
        {
            // Only AuxGasMfcConfigValue selects Mfc; every other integer selects Pfc.
            return value == AuxGasMfcConfigValue ? AuxGasFlowControlValue.Mfc : AuxGasFlowControlValue.Pfc;
        }

        /// <summary>
        /// Being public, it can be called outside ReadConfiguration. It then updates the current
        /// record in place without resetting the other fields.
        /// </summary>
        public void DetermineMakeupGasType(string configTableFragment)
        {
            var value = 0;

            if (GetMnemonicIntValue(configTableFragment, MakeupGasTypeMnemonic, MakeupGasIdentifierPosn , ref value))
            {
                _hardwareOptionsData.MakeupGasType = GetMakeupGasType(value);
            }
        }

        /// <summary>
        /// Bit 0x4000 set gives Default and clear gives Mfc: 0x4010 gives Default and 0x0010 gives
        /// Mfc.
        /// </summary>
        private static MakeupGasValue GetMakeupGasType(int value)
        {
            int retVal = value & 0x4000;    

            return retVal != 0 ? MakeupGasValue.Default : MakeupGasValue.Mfc;
        }

        private void DetermineAltGasType(string configTableFragment, int instrumentType)
        {
            if ( instrumentType == (int)InstrumentTypeValue.Gama )
            {
                // Gama instruments always get Pfc, whatever the table holds.
                _hardwareOptionsData.AltGasType = AltGasValue.Pfc;
            }
            else
            {
                DetermineAltGasTypePelsara(configTableFragment, instrumentType);
            }
        }

        /// <summary>
        /// An absent or unparsable OXi line leaves whatever AltGasType the record holds, which is
        /// Default right after ReadConfiguration resets it.
        /// </summary>
        private void DetermineAltGasTypePelsara(string configTableFragment, int instrumentType)
        {
            var value = 0;

            bool found = FragmentContainsAltGasInfo(configTableFragment, ref value);
            if (! found)
            {
                return;
            }

            _hardwareOptionsData.AltGasType = (AltGasOptionInstalled(value, instrumentType)) ? AltGasValue.Mfc : AltGasValue.Default;
        }

        private bool FragmentContainsAltGasInfo(string configTableFragment, ref int value)
        {
            return GetMnemonicIntValue(configTableFragment, AltGasTypeMnemonic, AltGasIdentifierPosn , ref value);
        }

        /// <summary>
        /// The masked value is 0 or 0x4000 and is compared with the integer behind
        /// AltGasValue.Default. A match means installed, which DetermineAltGasTypePelsara turns
        /// into Mfc.
        /// </summary>
        private static bool AltGasOptionInstalled(int value, int instrument)
        {
            if (instrument == (int)InstrumentTypeValue.Gama)
            {
                return false;
            }

            int retVal = value & 0x4000;

            return retVal == (int)AltGasValue.Default;
        }

        /// <summary>
        /// value is both the input default and the output. On any failure it stays unchanged, and
        /// only a successful parse replaces it. int.TryParse accepts a leading sign, so "-1"
        /// parses, while "12a" records the mnemonic as invalid.
        /// </summary>
        private bool GetMnemonicIntValue(string configFragment, string mnemonic, int identifierPosn, ref int value)
        {
            string valueAsString = value.ToString();
            if (!CommonGetMnemonicValue(configFragment, mnemonic, identifierPosn, ref valueAsString))
            {
                return false;
            }

            int result;
            if (!int.TryParse(valueAsString, out result))
            {
                AddInvalidMnemonic(mnemonic);
                return false;
            }

            value = result;
            return true;
        }

        /// <summary>
        /// Tells "mnemonic not present" (false, no error) apart from "present but too few tokens"
        /// (false, recorded as invalid).
        /// </summary>
        private bool CommonGetMnemonicValue(string configFragment, string mnemonic, int identifierPosn, ref string valueAsString)
        {
            bool mnemonicValueInvalid = false;

            if (! GetMnemonicValidValue(configFragment, mnemonic, identifierPosn, ref valueAsString, ref mnemonicValueInvalid))
            {
                if (mnemonicValueInvalid)
                {
                    AddInvalidMnemonic(mnemonic);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the first line whose trimmed text starts with the mnemonic is used; later matches
        /// are ignored. StartsWith is a prefix test, so "che" also matches a line beginning "cheX".
        /// </summary>
        private static bool GetMnemonicValidValue(string configFragment, string mnemonic, int identifierPosn, ref string value, ref bool mnemonicValueUnknown)
        {
            if (string.IsNullOrEmpty(configFragment))
            {
                return false;
            }

            // Splitting on both CR and LF with empties removed handles any line-ending style and
            // drops blank lines.
            string[] linesInConfigFragment = configFragment.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in linesInConfigFragment)
            {
                if (line.Trim().StartsWith(mnemonic))
                {
                    // Splits on spaces and tabs with empties removed, so "che 32768" gives
                    // tokens[1] = "32768" regardless of indentation.
                    string[] tokens = line.Split(new[]{' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
                    // identifierPosn must be below the token count; for position 6 the line needs
                    // at least seven tokens.
                    if (identifierPosn >= tokens.Length)
                    {
                        mnemonicValueUnknown = true;
                        return false;
                    }
                    value = tokens[identifierPosn];
                    return true;
                }
            }
            // No matching line returns false without flagging an error, so the caller keeps its
            // default.
            return false;
        }

        private bool GetMnemonicStrValue(string configFragment, string mnemonic, int identifierPosn, ref string value)
        {
            return CommonGetMnemonicValue(configFragment, mnemonic, identifierPosn, ref value);
        }

        private void AddInvalidMnemonic(string mnemonic)
        {
            // Each entry ends with a space, so a non-empty InvalidMnemonics always has a trailing
            // space.
            _invalidMnemonics += mnemonic + " ";
        }

        /// <summary>
        /// Call between reads when the errors should reflect a single table, since
        /// ReadConfiguration keeps adding to them.
        /// </summary>
        public void ResetErrors()
        {
            _invalidMnemonics = string.Empty;
        }
    }
}
