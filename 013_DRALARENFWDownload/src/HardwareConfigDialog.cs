/*
 * Shows a fixed-size WinForms dialog that loads a HardwareOptionsData object into check boxes and
 * radio buttons, lets the user change them, and on Apply writes the control states back into that
 * same object and writes the gas and channel B flags to the installed configuration file through
 * ConfigDatHelper. Loading runs through UpdateHardwareOptions, where most Update methods set a
 * control and then at once call the matching UpdateHwOption method, so the caller's object is
 * normalized in place even before Apply. Many controls behave differently for Gama and PelsaRa,
 * chosen once in the constructor. Apply confirms with the user, refreshes every field via
 * UpdateAllHwOptions, then writes the file, in that order.
 */
using System;
using System.Windows.Forms;

using DRALAREN.PelsaRa.HardwareConfiguration;
using ITypes = DRALAREN.PelsaRa.HardwareConfiguration.InstrumentTypeValue;

namespace DRALAREN.FWDownload
{
    public class HardwareConfigDialog : Form
    {
        /// <summary>
        /// Caller-supplied object that is edited in place, both during loading and on Apply; the
        /// HardwareOptionsData property returns this same instance, so the caller sees every
        /// change.
        /// </summary>
        private readonly HardwareOptionsData _hardwareOptionsData;
        /// <summary>
        /// Stored as an int, so every comparison casts the ITypes values.
        /// </summary>
        private readonly int _instrumentType;
        /// <summary>
        /// Finer model value; only PelsaraX enables the cell gas MFC and vent strap controls.
        /// </summary>
        private readonly CommonControls.InstrumentType _instrumentModel;
        /// <summary>
        /// Directory passed to every ConfigDatHelper call for reading and writing options.
        /// </summary>
        private readonly string _installedDirectory;

        /// <summary>
        /// When true, the two failure message boxes for reading or writing configuration options
        /// are skipped; the pre-upgrade error and the Apply confirmation are still shown.
        /// </summary>
        private readonly bool _inStoryTest;

        private System.ComponentModel.IContainer components;
        private Button HwConfigCancelBtn;
        private Button HwConfigApplyBtn;
        private RadioButton roughPump_leybold;
        private RadioButton roughPump_generic;
        private CheckBox roughPump_genericSpeedContact;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private CheckBox chillerContactNormallyClosed;
        private RadioButton exhaustFan_RoughPumpOn;
        private RadioButton exhaustFan_PlasmaOn;
        private CheckBox plasmaStopSwitch;
        private GroupBox groupBox6;
        private GroupBox groupBox1;
        private RadioButton plasmaGas_MFC;
        private RadioButton plasmaGas_pineConeLoadCoil;
        private RadioButton auxGas_Mfc;
        private RadioButton auxGas_Pfc;
        private GroupBox groupBox2;
        private CheckBox makeupGas_MfcInstalled;
        private GroupBox groupBoxAltOrO2GasMfc;
        private CheckBox altGas_InstalledCheckBox;
        private GroupBox groupBoxChBGasChannel;
        private CheckBox chanelBOptionInstalled;
        private GroupBox gamaPlasmaAuxGroupBox;
        private GroupBox PelsaRaPlasmaAuxGroupBox;
        private RadioButton PelsaraPlasmaAuxGas_Mfc;
        private RadioButton PelsaraPlasmaAuxGas_Pfc;
        private RadioButton roughPump_leyboldDelta;
        private RadioButton roughPump_leyboldEcodry65;
        private RadioButton roughPump_bushRu50;
        private GroupBox htsisGroupBox;
        private CheckBox htsisInstalledCheckBox;
        private GroupBox _cellGasMFCGroupBox;
        private CheckBox _cellGasMFCCheckBox;
        private CheckBox _useVentStrapCheckbox;

        public HardwareConfigDialog(HardwareOptionsData hardwareOptionsData,
                                    bool gamaInstrumentDetected,
                                    CommonControls.InstrumentType instrumentModel,
                                    string installDir,
                                    bool channelBAvail,
                                    bool inStoryTest)
        {
            // Must run first: every Update method below reads or sets these controls, which are
            // null until created here.
            InitializeComponent();

            _hardwareOptionsData = hardwareOptionsData;
            _installedDirectory = installDir;
            _inStoryTest = inStoryTest;

            _instrumentModel = instrumentModel;
            // _instrumentType only tells Gama from PelsaRa; per-model options such as cell gas and
            // vent strap check _instrumentModel instead.
            _instrumentType = gamaInstrumentDetected ? (int)ITypes.Gama : (int)ITypes.PelsaRa;
            
            UpdateHardwareOptions(_hardwareOptionsData, channelBAvail);
        }

        public HardwareOptionsData HardwareOptionsData
        {
            // After an OK result this holds the edited values; after Cancel it still holds the
            // values normalized at load time.
            get { return _hardwareOptionsData; }
        }

        private void UpdateHardwareOptions(HardwareOptionsData hardwareOptions, bool channelBAvail)
        {
            // TurboPump is overwritten with L350 whatever the incoming data holds.
            UpdateHwOptionTurboPump();

            // Must precede UpdateGenericSpeedContact: setting the rough pump radios can raise the
            // delta pump's CheckedChanged, whose handler disables and unchecks the speed contact
            // box, so the loaded speed contact value has to be applied afterwards.
            UpdateRoughingPump(hardwareOptions.RoughingPump);
            UpdateGenericSpeedContact(hardwareOptions.GenericSpeedContact);
            UpdateExhaustFanContact(hardwareOptions.ExhaustFanContact);
            UpdateChillerContact(hardwareOptions.ChillerContact);
            UpdatePlasmaStopSwitch(hardwareOptions.PlasmaStopSwitch);

            UpdatePlasmaGasFlowControl(hardwareOptions.PlasmaGasFlowControlType);

            UpdateAuxGasFlowControl(hardwareOptions.AuxGasFlowControlType);

            // Makeup gas must come before alt gas: on Gama the alt gas label is set here, and
            // EnableAltGasOptions leaves it untouched. On PelsaRa the label is set by
            // EnableAltGasOptions.
            UpdateMakeupGas(hardwareOptions.MakeupGasType);

            UpdateAltGas(hardwareOptions.AltGasType);

            // HTSIS, cell gas MFC, channel B and vent strap only set controls here; their data
            // fields are not rewritten until Apply.
            UpdateHwOptionHighThroughputSampleIntroSystem(hardwareOptions.HighThroughputSampleIntroSystemType);

            UpdateCellGasMFC(hardwareOptions.CellGasMFC);

            UpdateChannelBGas(channelBAvail);

            UpdateVentStrap(hardwareOptions.VentStrapType);
        }

        private void UpdateVentStrap(VentStrapValue ventStrapTypeValue)
        {
            // Only PelsaraX enables the box, but its checked state is still loaded for every
            // model. Example: a Gama model other than PelsaraX with GamaEnabled stored shows a
            // checked, disabled box and writes GamaEnabled again on Apply.
            var controlEnabled = _instrumentModel == CommonControls.InstrumentType.PelsaraX;

            SetStateOfControl(controlEnabled, _useVentStrapCheckbox);

            _useVentStrapCheckbox.Checked = (ventStrapTypeValue != VentStrapValue.Disabled);
        }

        private void UpdateCellGasMFC(CellGasMFCValue cellGasMfcValue)
        {
            // Disabling the group box greys its caption and blocks input to the check box inside
            // it.
            var controlEnabled = _instrumentModel == CommonControls.InstrumentType.PelsaraX;

            SetStateOfControl(controlEnabled, _cellGasMFCGroupBox);

            // The check box's own Enabled flag is set too, not only inherited from the group box.
            _cellGasMFCCheckBox.Enabled = controlEnabled;

            // On models other than PelsaraX the box keeps its designer state, which is
            // unchecked, so CellGasMFC becomes Disabled on Apply.
            if (controlEnabled)
            {
                _cellGasMFCCheckBox.Checked = (cellGasMfcValue == CellGasMFCValue.Enabled);
            }
        }

        private void UpdateHwOptionHighThroughputSampleIntroSystem(HighThroughputSampleIntroSystemValue highThroughputSampleIntroSystemType)
        {
            // Any value other than Installed shows unchecked and is saved as NotInstalled on
            // Apply.
            htsisInstalledCheckBox.Checked = (highThroughputSampleIntroSystemType == HighThroughputSampleIntroSystemValue.Installed);
        }

        private void UpdateChannelBGas(bool optionSelectable)
        {
            // channelBAvail from the caller only greys and locks the option; it does not change
            // the checked state loaded below.
            groupBoxChBGasChannel.ForeColor = (true == optionSelectable)
                                              ? System.Drawing.SystemColors.ControlText
                                              : System.Drawing.SystemColors.InactiveCaptionText;
            chanelBOptionInstalled.Enabled = optionSelectable;
            // The checked state comes from the cell gas B flag read from the configuration file, not
            // from hardwareOptions; if the read fails it shows unchecked.
            chanelBOptionInstalled.Checked = ReadGasBOption();
        }
        
        /// <summary>
        /// Reads the three option values from the configuration file through ref parameters and
        /// returns only the cell gas B flag. On a failed read it shows the get-options warning
        /// (unless in story test) and returns false; the makeup gas and elevation values are
        /// discarded.
        /// </summary>
        private bool ReadGasBOption()
        {
            bool makeupGasEnabled = false;
            int elevation = 0;
            bool cellGasB = false;

            if (!ConfigDatHelper.ReadOptions(_installedDirectory, 
                                             ref makeupGasEnabled,
                                             ref cellGasB,
                                             ref elevation))
            {
                WarningCouldNotGetConfigOptions();
                return false;
            }

            return cellGasB;
        }
        private void UpdateAltGas(AltGasValue altGasType)
        {
            bool enableUiOption = (AltGasValue.Default != altGasType);

            // Any stored value other than Default counts as installed.
            EnableAltGasOptions(enableUiOption);
            // Writes AltGasType back at once from the state EnableAltGasOptions has just set.
            UpdateHwOptionAltGasControl();
        }

        private void UpdateMakeupGas(MakeupGasValue makeupGasType)
        {
            // Only Mfc checks the box; any other stored value is written back as Default by
            // UpdateHwOptionMakeupGasFlowControl.
            makeupGas_MfcInstalled.Checked = makeupGasType == MakeupGasValue.Mfc;
            UpdateMakeupGasFlowUi(makeupGasType == MakeupGasValue.Mfc);
            UpdateHwOptionMakeupGasFlowControl();
        }

        /// <summary>
        ///Under Gama Ams is shared so it is not an option to have AMS and PFC installed independently 
        /// </summary>
        /// <param name="makeupGasIsMfc"></param>
        private void UpdateMakeupGasFlowUi(bool makeupGasIsMfc)
        {
            // Gama relabels the group and box for AMS; PelsaRa keeps the makeup gas labels.
            groupBox2.Text = _instrumentType == (int)ITypes.Gama
                                 ? Strings.AMSGas
                                 : Strings.MakeupGas;

            makeupGas_MfcInstalled.Text = _instrumentType == (int)ITypes.Gama ? 
                                              Strings.InstalledAMSoption : 
                                              Strings.InstalledMFCoption;

            UpdateMakeupGasDependantUi(makeupGasIsMfc, (_instrumentType == (int)ITypes.Gama));
        }

        private void makeupGas_MfcInstalled_Click(object sender, EventArgs e)
        {
            // A CheckBox raises Click after its Checked state has toggled, so this sees the new
            // value. Only labels change here; MakeupGasType is written on Apply.
            System.Windows.Forms.CheckBox ckBoxSender = sender as System.Windows.Forms.CheckBox;

            if (null == ckBoxSender)
            {
                return;
            }

            UpdateMakeupGasDependantUi(ckBoxSender.Checked, (_instrumentType == (int) ITypes.Gama));
        }

        /// <summary>
        /// For Gama the alternate gas channel setting is entangled with the make up setting due to
        /// shared hardware.
        /// </summary>
        /// <param name="makeupGasIsMfc"></param>
        /// <param name="gamaInstrument"></param>
        private void UpdateMakeupGasDependantUi(bool makeupGasIsMfc, bool gamaInstrument)
        {
            // Only Gama relabels the alt gas controls; on PelsaRa the makeup choice has no effect
            // on them.
            if (false == gamaInstrument)
            {
                return;
            }

            altGas_InstalledCheckBox.Text = makeupGasIsMfc
                ? Strings.OxygenGasPfcInstalled
                : Strings.OxygenAMSGasPfcInstalled;

            groupBoxAltOrO2GasMfc.Text = makeupGasIsMfc
                ? Strings.AlternateGasChannel
                : Strings.AlternateGasChannelAms;
        }

       
        private void UpdateAuxGasFlowControl(AuxGasFlowControlValue auxGasFlowControlType)
        {
            // On PelsaRa this returns before UpdateHwOptionAuxGasFlowControl, so
            // AuxGasFlowControlType is only rewritten on Apply, from PelsaraPlasmaAuxGas_Mfc.
            if (_instrumentType != (int)ITypes.Gama)
            {   // auxGas radio buttons only for Gama
                return;
            }

            // Only Mfc selects the MFC radio; any other stored value selects PFC and is written
            // back as Pfc.
            if (auxGasFlowControlType == AuxGasFlowControlValue.Mfc)
            {
                auxGas_Mfc.Checked = true;
            }
            else
            {
                auxGas_Pfc.Checked = true;
            }

            UpdateHwOptionAuxGasFlowControl();
        }       

        private void UpdatePlasmaGasFlowControl(PlasmaGasFlowControlValue plasmaGasFlowControlType)
        {
            // Each instrument greys the other instrument's radio group, so only one set stays
            // usable; checked states inside the greyed group are left as they are.
            if (_instrumentType == (int) ITypes.Gama)
            {
                DisableContainedRadioBtns(PelsaRaPlasmaAuxGroupBox);
                UpdateGamaPlasmaGasFlowControlUi(plasmaGasFlowControlType);
            }
        else
            {
                DisableContainedRadioBtns(gamaPlasmaAuxGroupBox);
                UpdatePelsaRaPlasmaAuxGasFlowControlUi(plasmaGasFlowControlType);
            }

            // Writes PlasmaGasFlowControlType back from whichever radio pair is active for this
            // instrument.
            UpdateHwOptionPlasmaGasFlowControl();

        }
         
        private void UpdateGamaPlasmaGasFlowControlUi(PlasmaGasFlowControlValue plasmaGasFlowControlType)
        {
            if (_instrumentType != (int)ITypes.Gama)
            {
                return;
            }
            if (plasmaGasFlowControlType == PlasmaGasFlowControlValue.Mfc)
            {
                plasmaGas_MFC.Checked = true;
            }
            else
            {
                plasmaGas_pineConeLoadCoil.Checked = true;
            }
        }


        private void DisableContainedRadioBtns(GroupBox groupBox)
        {
            // Recurses because gamaPlasmaAuxGroupBox holds the nested plasma gas and aux gas group
            // boxes; only radio buttons are disabled, and their checked state is kept.
            foreach (var control in groupBox.Controls)
            {
                if(control is GroupBox)
                {
                    DisableContainedRadioBtns(control as GroupBox);
                }
                else if (control is RadioButton)
                {
                    ((RadioButton) control).Enabled = false;
                }
            }

            // Runs for each visited group box, so nested captions are greyed too.
            groupBox.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
        }

        private void UpdatePelsaRaPlasmaAuxGasFlowControlUi(PlasmaGasFlowControlValue plasmaGasFlowControlType)
        {
            if (_instrumentType != (int)ITypes.PelsaRa)
            {
                return;
            }

            // Mfc selects MFC; PfcCopper, PfcPineCone or any other value selects PFC.
            if (plasmaGasFlowControlType == PlasmaGasFlowControlValue.Mfc)
            {
                PelsaraPlasmaAuxGas_Mfc.Checked = true;
            }
            else
            {
                PelsaraPlasmaAuxGas_Pfc.Checked = true;
            }
        }

        private void UpdatePlasmaStopSwitch(PlasmaStopValue plasmaStopType)
        {
            // Anything but ContactClosure shows unchecked and is written back as IcmJumper.
            plasmaStopSwitch.Checked = (plasmaStopType == PlasmaStopValue.ContactClosure);
            UpdateHwOptionPlasmaStopSwitchContact();
        }

        private void UpdateChillerContact(ChillerContactValue chillerContactType)
        {
            // Anything but NormallyClosed shows unchecked and is written back as NormallyOpen.
            chillerContactNormallyClosed.Checked = (chillerContactType == ChillerContactValue.NormallyClosed);
            UpdateHwOptionChillerContact();
        }

        private void UpdateExhaustFanContact(ExhaustFanContactValue exhaustFanContact)
        {
            // Only RoughPump selects that radio; every other value selects the plasma radio and is
            // written back as Plasma.
            if (exhaustFanContact == ExhaustFanContactValue.RoughPump)
            {
                exhaustFan_RoughPumpOn.Checked = true;
            }
            else
            {
                exhaustFan_PlasmaOn.Checked = true;
            }
            
            UpdateHwOptionExhaustFanContact();
        }

        private void UpdateGenericSpeedContact(RoughingPumpSpeedContactValue genericRoughingPumpSpeedContact)
        {
            // Example: stored L40 with Enabled gives a checked but disabled box, because only a
            // generic pump enables it, and Enabled is saved again on Apply.
            roughPump_genericSpeedContact.Checked =
                                    (genericRoughingPumpSpeedContact == RoughingPumpSpeedContactValue.Enabled);
            UpdateHwOptionSpeedContact();
        }

        private void UpdateRoughingPump(RoughingPumpValue roughingPumpType)
        {
            // Selects one radio from the stored value, then writes the pump back; for a generic
            // pump the write-back also enables the speed contact box.
            SetCurrentRoughPump(roughingPumpType);
            UpdateHwOptionRoughingPump();
        }

        /// <summary>
        /// Called only on a confirmed Apply; rewrites every field of the data object from the
        /// current control states, including fields the load step left untouched.
        /// </summary>
        private void UpdateAllHwOptions()
        {            
            UpdateHwOptionTurboPump();
            UpdateHwOptionRoughingPump();
            UpdateHwOptionSpeedContact();
            UpdateHwOptionExhaustFanContact();
            UpdateHwOptionChillerContact();
            UpdateHwOptionPlasmaStopSwitchContact();
            UpdateHwOptionPlasmaGasFlowControl();
            UpdateHwOptionAuxGasFlowControl();
            UpdateHwOptionMakeupGasFlowControl();
            UpdateHwOptionAltGasControl();
            UpdateHwOptionHighThroughputSampleIntroSystem();
            UpdateHwOptionCellGasMFC();
            UpdateHwOptionVentStrap();
        }

        private void UpdateHwOptionVentStrap()
        {
            if(_useVentStrapCheckbox.Checked)
            {
                // The stored value depends on _instrumentType, not on the model that enables the
                // box: a checked box gives PelsaraEnabled on PelsaRa and
                // GamaEnabled on Gama.
                _hardwareOptionsData.VentStrapType = (_instrumentType == (int) ITypes.PelsaRa)
                                                         ? VentStrapValue.PelsaraEnabled
                                                         : VentStrapValue.GamaEnabled;
            }
            else
            {
                _hardwareOptionsData.VentStrapType = VentStrapValue.Disabled;
            }
        }

        private void UpdateHwOptionCellGasMFC()
        {
            // An unchecked or disabled box stores Disabled.
            _hardwareOptionsData.CellGasMFC = _cellGasMFCCheckBox.Checked
                                                  ? CellGasMFCValue.Enabled
                                                  : CellGasMFCValue.Disabled;
        }

        private void UpdateHwOptionHighThroughputSampleIntroSystem()
        {
            _hardwareOptionsData.HighThroughputSampleIntroSystemType = htsisInstalledCheckBox.Checked 
                                                  ? HighThroughputSampleIntroSystemValue.Installed
                                                  : HighThroughputSampleIntroSystemValue.NotInstalled;
        }

        private void UpdateHwOptionAltGasControl()
        {
            // Gama always stores Pfc. PelsaRa stores only Mfc or Default, so a stored Pfc on PelsaRa
            // is written back as Mfc.
            if(_instrumentType == (int)ITypes.Gama)
            {
                _hardwareOptionsData.AltGasType = AltGasValue.Pfc;
            }
            else
            {
                _hardwareOptionsData.AltGasType = altGas_InstalledCheckBox.Checked
                                                      ? AltGasValue.Mfc
                                                      : AltGasValue.Default;
            }
        }

        private void UpdateHwOptionMakeupGasFlowControl()
        {
            _hardwareOptionsData.MakeupGasType = makeupGas_MfcInstalled.Checked 
                                                     ? MakeupGasValue.Mfc
                                                     : MakeupGasValue.Default;
        }

        private void UpdateHwOptionAuxGasFlowControl()
        {
            // On PelsaRa one radio pair drives both plasma and aux gas, so choosing MFC sets both
            // types to Mfc.
            if (_instrumentType == (int)ITypes.PelsaRa)
            {
                _hardwareOptionsData.AuxGasFlowControlType = PelsaraPlasmaAuxGas_Mfc.Checked
                                                                 ? AuxGasFlowControlValue.Mfc
                                                                 : AuxGasFlowControlValue.Pfc;
            }
            else
            {
                // On Gama the aux gas radios are read on their own, apart from the plasma gas
                // radios.
                _hardwareOptionsData.AuxGasFlowControlType = auxGas_Mfc.Checked 
                                                                 ? AuxGasFlowControlValue.Mfc
                                                                 : AuxGasFlowControlValue.Pfc;
            }
        }

        private void UpdateHwOptionPlasmaGasFlowControl()
        {
            // Example: on PelsaRa a stored PfcPineCone loads as the Pfc radio and is written
            // back as PfcCopper.
            if (_instrumentType == (int)ITypes.PelsaRa)
            {
                _hardwareOptionsData.PlasmaGasFlowControlType = PelsaraPlasmaAuxGas_Mfc.Checked
                                                                    ? PlasmaGasFlowControlValue.Mfc
                                                                    : PlasmaGasFlowControlValue.PfcCopper;
            }
            else
            {
                // Example: on Gama a stored PfcCopper loads as the pine cone
                // radio and is written back as PfcPineCone.
                _hardwareOptionsData.PlasmaGasFlowControlType = plasmaGas_MFC.Checked 
                                                                    ? PlasmaGasFlowControlValue.Mfc
                                                                    : PlasmaGasFlowControlValue.PfcPineCone;
            }            
        }

        private void UpdateHwOptionPlasmaStopSwitchContact()
        {
            _hardwareOptionsData.PlasmaStopSwitch = plasmaStopSwitch.Checked 
                                                        ? PlasmaStopValue.ContactClosure
                                                        : PlasmaStopValue.IcmJumper;
        }

        private void UpdateHwOptionChillerContact()
        {
            _hardwareOptionsData.ChillerContact = chillerContactNormallyClosed.Checked 
                                                      ? ChillerContactValue.NormallyClosed
                                                      : ChillerContactValue.NormallyOpen;
        }

        private void UpdateHwOptionSpeedContact()
        {
            _hardwareOptionsData.GenericSpeedContact = roughPump_genericSpeedContact.Checked 
                                                        ? RoughingPumpSpeedContactValue.Enabled
                                                        : RoughingPumpSpeedContactValue.Disabled;
        }

        private void UpdateHwOptionRoughingPump()
        {
            // The speed contact box is only enabled here, never disabled; the non-generic pump
            // handlers do the disabling.
            _hardwareOptionsData.RoughingPump = GetRoughPumpSelected();

            if (roughPump_generic.Checked)
            {
                roughPump_genericSpeedContact.Enabled = true;
            }
        }                

        private void SetCurrentRoughPump(RoughingPumpValue roughingPumpType)
        {
            // Checked is set one radio at a time, and a value matching none of the five leaves all
            // unchecked. Example: an unknown stored value unchecks all five, and
            // GetRoughPumpSelected then falls through to L40.
            roughPump_leybold.Checked = (roughingPumpType == RoughingPumpValue.L40);
            roughPump_leyboldDelta.Checked = (roughingPumpType == RoughingPumpValue.L40Delta);
            roughPump_leyboldEcodry65.Checked = (roughingPumpType == RoughingPumpValue.Ecodry65);
            roughPump_bushRu50.Checked = (roughingPumpType == RoughingPumpValue.BushRu50);
            roughPump_generic.Checked = (roughingPumpType == RoughingPumpValue.Generic);
        }

        private RoughingPumpValue GetRoughPumpSelected()
        {
            // The L40 radio is never tested: L40 is the result whenever none of the other four is
            // checked, including when no radio is checked at all.
            if (roughPump_leyboldDelta.Checked)
            {
                return RoughingPumpValue.L40Delta;
            }

            if (roughPump_leyboldEcodry65.Checked)
            {
                return RoughingPumpValue.Ecodry65;
            }

            if (roughPump_bushRu50.Checked)
            {
                return RoughingPumpValue.BushRu50;
            }

            if (roughPump_generic.Checked)
            {
                return RoughingPumpValue.Generic;
            }

            return RoughingPumpValue.L40;
        }
        
        //Fixed value
        private void UpdateHwOptionTurboPump()
        {
            _hardwareOptionsData.TurboPump = TurboPumpValue.L350;
        }
       
        private void UpdateHwOptionExhaustFanContact()
        {
            // Any state other than the rough pump radio checked gives Plasma, so both radios
            // unchecked also yields Plasma.
            _hardwareOptionsData.ExhaustFanContact = exhaustFan_RoughPumpOn.Checked 
                                                         ? ExhaustFanContactValue.RoughPump 
                                                         : ExhaustFanContactValue.Plasma;
        }

        private void HardwareConfigCancelBtn(object sender, EventArgs e)
        {
            // Nothing is written to the configuration file; the data object keeps any values
            // normalized at load.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Tell the user what they are changing with respect to config.dat and
        /// update the config.dat file.
        /// </summary>
        private void HardwareConfigApplyBtn(object sender, EventArgs e)
        {
            // Format arguments for the confirmation text: with channel B selectable, chB carries
            // its text and the conjunction stays empty; otherwise only the conjunction is
            // inserted.
            string and = "";
            string chB = "";

            if (chanelBOptionInstalled.Enabled)
                chB = Strings.HwConfigSettings_ChB;
            else
                and = Strings.HwConfigSettings_And;

            // First check if this is a pre-synapt instrument.
            if (ConfigDatHelper.IsConfigDatPreSyn2(_installedDirectory))
            {
               
                MessageBox.Show(
                    Strings.RequireSynLaunchToUpgrade,
                    Strings.FirmwareUtility, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closes as Cancel before any confirmation, so this click changes neither the data
                // object nor the file.
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // Choosing No leaves the dialog open with nothing written.
            if (MessageBox.Show(
                    string.Format(Strings.HwConfigSettings, and, chB),
                    Strings.FirmwareUtility, 
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Order matters: UpdateConfigDatFile reads the option-installed flags from the
                // data object this call has just refreshed.
                UpdateAllHwOptions();
                UpdateConfigDatFile();
                // OK is returned even if the file write failed; that failure only shows a warning.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
       

        /// <summary>
        /// Reads the file first only to keep its current elevation; if that read fails it returns
        /// without writing and without a warning.
        /// </summary>
        private void UpdateConfigDatFile()
        {
            bool makeupGasEnabled = false;
            bool cellGasB = false;
            int elevation = 0;

            if (!ConfigDatHelper.ReadOptions(_installedDirectory, 
                                             ref makeupGasEnabled,
                                             ref cellGasB,
                                             ref elevation))
            {
                return;
            }

            // Taken from the data object after UpdateAllHwOptions has refreshed it.
            bool makeupGasOptInstalled = _hardwareOptionsData.MakeupGasOptionInstalled;
            bool altGasOptionInstalled = _hardwareOptionsData.AltGasOptionInstalled;
            bool plasmaAuxMfcOptionInstalled = _hardwareOptionsData.PlasmaAuxMfcOptionInstalled;
            // A checked box counts only when channel B was selectable; with channelBAvail false
            // this writes false even if the file had the flag set.
            bool chB = (chanelBOptionInstalled.Checked && chanelBOptionInstalled.Enabled);
            
            // elevation is written back exactly as it was read; only the gas and channel
            // B flags come from this dialog.
            if (!ConfigDatHelper.WriteOptions(_installedDirectory,
                                              altGasOptionInstalled,
                                              makeupGasOptInstalled,
                                              plasmaAuxMfcOptionInstalled,
                                              chB,
                                              elevation))
            {
                WarningCouldNotSetConfigOptions();
            }
        }

        private void WarningCouldNotSetConfigOptions()
        {
            // Story-test runs get no modal box, so a failure there passes silently.
            if (false == _inStoryTest)
            {
                MessageBox.Show(Strings.SetOptionsFailed + "\n\n" + Strings.NotUpdatingConfigDat,
                                Strings.FirmwareUtility,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void WarningCouldNotGetConfigOptions()
        {
            if (false == _inStoryTest)
            {
                MessageBox.Show(Strings.GetOptionsFailed + "\n\n" + Strings.NotUpdatingConfigDat, 
                                Strings.FirmwareUtility,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Only enables the speed contact box; whether it is checked is left to the user.
        /// </summary>
        private void RoughPumpGenericClick(object sender, EventArgs e)
        {
            roughPump_genericSpeedContact.Enabled = true;
        }

        /// <summary>
        /// Also reached from the delta pump radio's CheckedChanged, so it runs when that radio
        /// changes state from code as well as from clicks.
        /// </summary>
        private void DisableGenericSpeedContact()
        {
            // Clearing the box makes a non-generic pump save Disabled for GenericSpeedContact.
            roughPump_genericSpeedContact.Enabled = false;
            roughPump_genericSpeedContact.Checked = false;
        }

        private void NonGenericRoughPumpClick(object sender, EventArgs e)
        {
            DisableGenericSpeedContact();
        }

        private void AltGasInstalledCheckBoxClick(object sender, EventArgs e)
        {
            CheckBox ckBoxSender = sender as System.Windows.Forms.CheckBox;

            if (null == ckBoxSender)
            {
                return;
            }

            // On PelsaRa this only re-applies the new checked state and label; AltGasType is
            // written on Apply.
            EnableAltGasOptions(ckBoxSender.Checked);
        }

        private void EnableAltGasOptions(bool enableUiOption)
        {
            // The constructor sets only these two values, so one branch always runs.
            switch (_instrumentType)
            {
                case (int)ITypes.PelsaRa:
                    altGas_InstalledCheckBox.Checked = enableUiOption;
                    altGas_InstalledCheckBox.Enabled = true;
                    altGas_InstalledCheckBox.Text = Strings.OxygenGasMfcInstalled;
                    break;
                case (int)ITypes.Gama:
                    // For Gama this is internally entangled with the make up operation
                    // so there is no radio button ui option in this case.
                    altGas_InstalledCheckBox.Checked = true;
                    // Disabled so the user cannot clear it; on Gama AltGasType is stored as Pfc
                    // whatever the box shows.
                    altGas_InstalledCheckBox.Enabled = false;
                    break;
           }
        }

        private void SetStateOfControl(bool isEnabled, Control control)
        {
            // A disabled container also blocks input to all its child controls.
            control.ForeColor = isEnabled
                                    ? System.Drawing.SystemColors.ControlText
                                    : System.Drawing.SystemColors.InactiveCaptionText;
            control.Enabled = isEnabled;
        }

        /// <summary>
        /// Builds the layout and wires the events. Several rough pump radios are marked checked
        /// here, but SetCurrentRoughPump replaces that state during loading; the speed contact box
        /// starts disabled. The delta pump radio uses CheckedChanged while the other non-generic
        /// pumps use Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.HwConfigCancelBtn = new Button();
            this.HwConfigApplyBtn = new Button();
            this.roughPump_leybold = new RadioButton();
            this.roughPump_generic = new RadioButton();
            this.roughPump_genericSpeedContact = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.roughPump_bushRu50 = new RadioButton();
            this.roughPump_leyboldEcodry65 = new RadioButton();
            this.roughPump_leyboldDelta = new RadioButton();
            this.groupBox5 = new GroupBox();
            this.chillerContactNormallyClosed = new CheckBox();
            this.exhaustFan_RoughPumpOn = new RadioButton();
            this.exhaustFan_PlasmaOn = new RadioButton();
            this.plasmaStopSwitch = new CheckBox();
            this.groupBox6 = new GroupBox();
            this.auxGas_Mfc = new RadioButton();
            this.auxGas_Pfc = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.plasmaGas_MFC = new RadioButton();
            this.plasmaGas_pineConeLoadCoil = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.makeupGas_MfcInstalled = new CheckBox();
            this.groupBoxAltOrO2GasMfc = new GroupBox();
            this.altGas_InstalledCheckBox = new CheckBox();
            this.groupBoxChBGasChannel = new GroupBox();
            this.chanelBOptionInstalled = new CheckBox();
            this.gamaPlasmaAuxGroupBox = new GroupBox();
            this.PelsaRaPlasmaAuxGroupBox = new GroupBox();
            this.PelsaraPlasmaAuxGas_Mfc = new RadioButton();
            this.PelsaraPlasmaAuxGas_Pfc = new RadioButton();
            this.htsisGroupBox = new GroupBox();
            this.htsisInstalledCheckBox = new CheckBox();
            this._cellGasMFCGroupBox = new GroupBox();
            this._cellGasMFCCheckBox = new CheckBox();
            this._useVentStrapCheckbox = new CheckBox();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxAltOrO2GasMfc.SuspendLayout();
            this.groupBoxChBGasChannel.SuspendLayout();
            this.gamaPlasmaAuxGroupBox.SuspendLayout();
            this.PelsaRaPlasmaAuxGroupBox.SuspendLayout();
            this.htsisGroupBox.SuspendLayout();
            this._cellGasMFCGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // HwConfigCancelBtn
            // 
            this.HwConfigCancelBtn.Location = new System.Drawing.Point(526, 495);
            this.HwConfigCancelBtn.Name = "HwConfigCancelBtn";
            this.HwConfigCancelBtn.Size = new System.Drawing.Size(75, 23);
            this.HwConfigCancelBtn.TabIndex = 1;
            this.HwConfigCancelBtn.Text = Strings.Cancel;
            this.HwConfigCancelBtn.UseVisualStyleBackColor = true;
            this.HwConfigCancelBtn.Click += new EventHandler(this.HardwareConfigCancelBtn);
            // 
            // HwConfigApplyBtn
            // 
            this.HwConfigApplyBtn.Location = new System.Drawing.Point(445, 495);
            this.HwConfigApplyBtn.Name = "HwConfigApplyBtn";
            this.HwConfigApplyBtn.Size = new System.Drawing.Size(75, 23);
            this.HwConfigApplyBtn.TabIndex = 10;
            this.HwConfigApplyBtn.Text = Strings.Apply;
            this.HwConfigApplyBtn.UseVisualStyleBackColor = true;
            this.HwConfigApplyBtn.Click += new EventHandler(this.HardwareConfigApplyBtn);
            // 
            // roughPump_leybold
            // 
            this.roughPump_leybold.AutoSize = true;
            this.roughPump_leybold.Checked = true;
            this.roughPump_leybold.Location = new System.Drawing.Point(15, 19);
            this.roughPump_leybold.Name = "roughPump_leybold";
            this.roughPump_leybold.Size = new System.Drawing.Size(142, 17);
            this.roughPump_leybold.TabIndex = 10;
            this.roughPump_leybold.TabStop = true;
            this.roughPump_leybold.Text = Strings.LeyboldSV40;
            this.roughPump_leybold.UseVisualStyleBackColor = true;
            this.roughPump_leybold.Click += new EventHandler(this.NonGenericRoughPumpClick);
            // 
            // roughPump_generic
            // 
            this.roughPump_generic.AutoSize = true;
            this.roughPump_generic.Location = new System.Drawing.Point(15, 99);
            this.roughPump_generic.Name = "roughPump_generic";
            this.roughPump_generic.Size = new System.Drawing.Size(92, 17);
            this.roughPump_generic.TabIndex = 14;
            this.roughPump_generic.TabStop = true;
            this.roughPump_generic.Text = Strings.GenericPump;
            this.roughPump_generic.UseVisualStyleBackColor = true;
            this.roughPump_generic.Click += new EventHandler(this.RoughPumpGenericClick);
            // 
            // roughPump_genericSpeedContact
            // 
            this.roughPump_genericSpeedContact.AutoSize = true;
            this.roughPump_genericSpeedContact.Enabled = false;
            this.roughPump_genericSpeedContact.Location = new System.Drawing.Point(30, 119);
            this.roughPump_genericSpeedContact.Name = "roughPump_genericSpeedContact";
            this.roughPump_genericSpeedContact.Size = new System.Drawing.Size(173, 17);
            this.roughPump_genericSpeedContact.TabIndex = 15;
            this.roughPump_genericSpeedContact.Text = Strings.UseAtSpeedContactClosure;
            this.roughPump_genericSpeedContact.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.roughPump_bushRu50);
            this.groupBox3.Controls.Add(this.roughPump_leyboldEcodry65);
            this.groupBox3.Controls.Add(this.roughPump_leyboldDelta);
            this.groupBox3.Controls.Add(this.roughPump_generic);
            this.groupBox3.Controls.Add(this.roughPump_genericSpeedContact);
            this.groupBox3.Controls.Add(this.roughPump_leybold);
            this.groupBox3.Location = new System.Drawing.Point(308, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(287, 149);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Roughing Pump";
            // 
            // roughPump_bushRu50
            // 
            this.roughPump_bushRu50.AutoSize = true;
            this.roughPump_bushRu50.Checked = true;
            this.roughPump_bushRu50.Location = new System.Drawing.Point(15, 79);
            this.roughPump_bushRu50.Name = "roughPump_bushRu50";
            this.roughPump_bushRu50.Size = new System.Drawing.Size(92, 17);
            this.roughPump_bushRu50.TabIndex = 13;
            this.roughPump_bushRu50.TabStop = true;
            this.roughPump_bushRu50.Text = Strings.BushRU50;
            this.roughPump_bushRu50.UseVisualStyleBackColor = true;
            this.roughPump_bushRu50.Click += new EventHandler(this.NonGenericRoughPumpClick);
            // 
            // roughPump_leyboldEcodry65
            // 
            this.roughPump_leyboldEcodry65.AutoSize = true;
            this.roughPump_leyboldEcodry65.Checked = true;
            this.roughPump_leyboldEcodry65.Location = new System.Drawing.Point(15, 59);
            this.roughPump_leyboldEcodry65.Name = "roughPump_leyboldEcodry65";
            this.roughPump_leyboldEcodry65.Size = new System.Drawing.Size(136, 17);
            this.roughPump_leyboldEcodry65.TabIndex = 12;
            this.roughPump_leyboldEcodry65.TabStop = true;
            this.roughPump_leyboldEcodry65.Text = Strings.LeyboldEcodry65;
            this.roughPump_leyboldEcodry65.UseVisualStyleBackColor = true;
            this.roughPump_leyboldEcodry65.Click += new EventHandler(this.NonGenericRoughPumpClick);
            // 
            // roughPump_leyboldDelta
            // 
            this.roughPump_leyboldDelta.AutoSize = true;
            this.roughPump_leyboldDelta.Checked = true;
            this.roughPump_leyboldDelta.Location = new System.Drawing.Point(15, 39);
            this.roughPump_leyboldDelta.Name = "roughPump_leyboldDelta";
            this.roughPump_leyboldDelta.Size = new System.Drawing.Size(125, 17);
            this.roughPump_leyboldDelta.TabIndex = 11;
            this.roughPump_leyboldDelta.TabStop = true;
            this.roughPump_leyboldDelta.Text = Strings.LeyboldSV40Delta;
            this.roughPump_leyboldDelta.UseVisualStyleBackColor = true;
            this.roughPump_leyboldDelta.CheckedChanged += new EventHandler(this.NonGenericRoughPumpClick);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chillerContactNormallyClosed);
            this.groupBox5.Controls.Add(this.exhaustFan_RoughPumpOn);
            this.groupBox5.Controls.Add(this.exhaustFan_PlasmaOn);
            this.groupBox5.Location = new System.Drawing.Point(308, 171);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(287, 99);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = Strings.RelayContactClosures;
            // 
            // chillerContactNormallyClosed
            // 
            this.chillerContactNormallyClosed.AutoSize = true;
            this.chillerContactNormallyClosed.Location = new System.Drawing.Point(15, 69);
            this.chillerContactNormallyClosed.Name = "chillerContactNormallyClosed";
            this.chillerContactNormallyClosed.Size = new System.Drawing.Size(197, 17);
            this.chillerContactNormallyClosed.TabIndex = 18;
            this.chillerContactNormallyClosed.Text = Strings.ChillerNormallyClosed;
            this.chillerContactNormallyClosed.UseVisualStyleBackColor = true;
            // 
            // exhaustFan_RoughPumpOn
            // 
            this.exhaustFan_RoughPumpOn.AutoSize = true;
            this.exhaustFan_RoughPumpOn.Location = new System.Drawing.Point(15, 39);
            this.exhaustFan_RoughPumpOn.Name = "exhaustFan_RoughPumpOn";
            this.exhaustFan_RoughPumpOn.Size = new System.Drawing.Size(221, 17);
            this.exhaustFan_RoughPumpOn.TabIndex = 17;
            this.exhaustFan_RoughPumpOn.TabStop = true;
            this.exhaustFan_RoughPumpOn.Text = Strings.ExhaustFanRoughingOn;
            this.exhaustFan_RoughPumpOn.UseVisualStyleBackColor = true;
            // 
            // exhaustFan_PlasmaOn
            // 
            this.exhaustFan_PlasmaOn.AutoSize = true;
            this.exhaustFan_PlasmaOn.Checked = true;
            this.exhaustFan_PlasmaOn.Location = new System.Drawing.Point(15, 19);
            this.exhaustFan_PlasmaOn.Name = "exhaustFan_PlasmaOn";
            this.exhaustFan_PlasmaOn.Size = new System.Drawing.Size(179, 17);
            this.exhaustFan_PlasmaOn.TabIndex = 16;
            this.exhaustFan_PlasmaOn.TabStop = true;
            this.exhaustFan_PlasmaOn.Text = Strings.ExhaustFanPlasmaOn;
            this.exhaustFan_PlasmaOn.UseVisualStyleBackColor = true;
            // 
            // plasmaStopSwitch
            // 
            this.plasmaStopSwitch.AutoSize = true;
            this.plasmaStopSwitch.Location = new System.Drawing.Point(322, 343);
            this.plasmaStopSwitch.Name = "plasmaStopSwitch";
            this.plasmaStopSwitch.Size = new System.Drawing.Size(189, 17);
            this.plasmaStopSwitch.TabIndex = 9;
            this.plasmaStopSwitch.Text = Strings.PlasmaKillSwitch;
            this.plasmaStopSwitch.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.auxGas_Mfc);
            this.groupBox6.Controls.Add(this.auxGas_Pfc);
            this.groupBox6.Location = new System.Drawing.Point(6, 93);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(275, 68);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = Strings.AuxGas;
            // 
            // auxGas_Mfc
            // 
            this.auxGas_Mfc.AutoSize = true;
            this.auxGas_Mfc.Location = new System.Drawing.Point(15, 39);
            this.auxGas_Mfc.Name = "auxGas_Mfc";
            this.auxGas_Mfc.Size = new System.Drawing.Size(153, 17);
            this.auxGas_Mfc.TabIndex = 4;
            this.auxGas_Mfc.TabStop = true;
            this.auxGas_Mfc.Text = Strings.Mfc;
            this.auxGas_Mfc.UseVisualStyleBackColor = true;
            // 
            // auxGas_Pfc
            // 
            this.auxGas_Pfc.AutoSize = true;
            this.auxGas_Pfc.Location = new System.Drawing.Point(15, 19);
            this.auxGas_Pfc.Name = "auxGas_Pfc";
            this.auxGas_Pfc.Size = new System.Drawing.Size(156, 17);
            this.auxGas_Pfc.TabIndex = 3;
            this.auxGas_Pfc.TabStop = true;
            this.auxGas_Pfc.Text = Strings.Pfc;
            this.auxGas_Pfc.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.plasmaGas_MFC);
            this.groupBox1.Controls.Add(this.plasmaGas_pineConeLoadCoil);
            this.groupBox1.Location = new System.Drawing.Point(6, 19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(275, 68);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Strings.PlasmaGas;
            // 
            // plasmaGas_MFC
            // 
            this.plasmaGas_MFC.AutoSize = true;
            this.plasmaGas_MFC.Location = new System.Drawing.Point(15, 39);
            this.plasmaGas_MFC.Name = "plasmaGas_MFC";
            this.plasmaGas_MFC.Size = new System.Drawing.Size(153, 17);
            this.plasmaGas_MFC.TabIndex = 2;
            this.plasmaGas_MFC.TabStop = true;
            this.plasmaGas_MFC.Text = Strings.Mfc;
            this.plasmaGas_MFC.UseVisualStyleBackColor = true;
            // 
            // plasmaGas_pineConeLoadCoil
            // 
            this.plasmaGas_pineConeLoadCoil.AutoSize = true;
            this.plasmaGas_pineConeLoadCoil.Location = new System.Drawing.Point(15, 19);
            this.plasmaGas_pineConeLoadCoil.Name = "plasmaGas_pineConeLoadCoil";
            this.plasmaGas_pineConeLoadCoil.Size = new System.Drawing.Size(156, 17);
            this.plasmaGas_pineConeLoadCoil.TabIndex = 1;
            this.plasmaGas_pineConeLoadCoil.TabStop = true;
            this.plasmaGas_pineConeLoadCoil.Text = Strings.Pfc;
            this.plasmaGas_pineConeLoadCoil.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.makeupGas_MfcInstalled);
            this.groupBox2.Location = new System.Drawing.Point(12, 333);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(287, 49);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Strings.MakeupGas;
            // 
            // makeupGas_MfcInstalled
            // 
            this.makeupGas_MfcInstalled.AutoSize = true;
            this.makeupGas_MfcInstalled.Location = new System.Drawing.Point(15, 19);
            this.makeupGas_MfcInstalled.Name = "makeupGas_MfcInstalled";
            this.makeupGas_MfcInstalled.Size = new System.Drawing.Size(193, 17);
            this.makeupGas_MfcInstalled.TabIndex = 8;
            this.makeupGas_MfcInstalled.Text = Strings.InstalledMFCoption;
            this.makeupGas_MfcInstalled.UseVisualStyleBackColor = true;
            this.makeupGas_MfcInstalled.Click += new EventHandler(this.makeupGas_MfcInstalled_Click);
            // 
            // groupBoxAltOrO2GasMfc
            // 
            this.groupBoxAltOrO2GasMfc.Controls.Add(this.altGas_InstalledCheckBox);
            this.groupBoxAltOrO2GasMfc.Location = new System.Drawing.Point(12, 392);
            this.groupBoxAltOrO2GasMfc.Name = "groupBoxAltOrO2GasMfc";
            this.groupBoxAltOrO2GasMfc.Size = new System.Drawing.Size(287, 49);
            this.groupBoxAltOrO2GasMfc.TabIndex = 6;
            this.groupBoxAltOrO2GasMfc.TabStop = false;
            this.groupBoxAltOrO2GasMfc.Text = Strings.AlternateGasChannel;
            // 
            // altGas_InstalledCheckBox
            // 
            this.altGas_InstalledCheckBox.AutoSize = true;
            this.altGas_InstalledCheckBox.Location = new System.Drawing.Point(15, 19);
            this.altGas_InstalledCheckBox.Name = "altGas_InstalledCheckBox";
            this.altGas_InstalledCheckBox.Size = new System.Drawing.Size(190, 17);
            this.altGas_InstalledCheckBox.TabIndex = 9;
            this.altGas_InstalledCheckBox.Text = Strings.OxygenGasMfcInstalled;
            this.altGas_InstalledCheckBox.UseVisualStyleBackColor = true;
            this.altGas_InstalledCheckBox.Click += new EventHandler(this.AltGasInstalledCheckBoxClick);
            // 
            // groupBoxChBGasChannel
            // 
            this.groupBoxChBGasChannel.Controls.Add(this.chanelBOptionInstalled);
            this.groupBoxChBGasChannel.Location = new System.Drawing.Point(12, 274);
            this.groupBoxChBGasChannel.Name = "groupBoxChBGasChannel";
            this.groupBoxChBGasChannel.Size = new System.Drawing.Size(287, 49);
            this.groupBoxChBGasChannel.TabIndex = 4;
            this.groupBoxChBGasChannel.TabStop = false;
            this.groupBoxChBGasChannel.Text = Strings.ChannelBGasCh;
            // 
            // chanelBOptionInstalled
            // 
            this.chanelBOptionInstalled.AutoSize = true;
            this.chanelBOptionInstalled.Location = new System.Drawing.Point(15, 19);
            this.chanelBOptionInstalled.Name = "chanelBOptionInstalled";
            this.chanelBOptionInstalled.Size = new System.Drawing.Size(183, 17);
            this.chanelBOptionInstalled.TabIndex = 7;
            this.chanelBOptionInstalled.Text = Strings.ChBOptionInstalledPelsaraX;
            this.chanelBOptionInstalled.UseVisualStyleBackColor = true;
            // 
            // gamaPlasmaAuxGroupBox
            // 
            this.gamaPlasmaAuxGroupBox.Controls.Add(this.groupBox6);
            this.gamaPlasmaAuxGroupBox.Controls.Add(this.groupBox1);
            this.gamaPlasmaAuxGroupBox.Location = new System.Drawing.Point(12, 12);
            this.gamaPlasmaAuxGroupBox.Name = "gamaPlasmaAuxGroupBox";
            this.gamaPlasmaAuxGroupBox.Size = new System.Drawing.Size(287, 174);
            this.gamaPlasmaAuxGroupBox.TabIndex = 2;
            this.gamaPlasmaAuxGroupBox.TabStop = false;
            this.gamaPlasmaAuxGroupBox.Text = Strings.GamaTitle;
            // 
            // PelsaRaPlasmaAuxGroupBox
            // 
            this.PelsaRaPlasmaAuxGroupBox.Controls.Add(this.PelsaraPlasmaAuxGas_Mfc);
            this.PelsaRaPlasmaAuxGroupBox.Controls.Add(this.PelsaraPlasmaAuxGas_Pfc);
            this.PelsaRaPlasmaAuxGroupBox.Location = new System.Drawing.Point(12, 196);
            this.PelsaRaPlasmaAuxGroupBox.Name = "PelsaRaPlasmaAuxGroupBox";
            this.PelsaRaPlasmaAuxGroupBox.Size = new System.Drawing.Size(287, 68);
            this.PelsaRaPlasmaAuxGroupBox.TabIndex = 3;
            this.PelsaRaPlasmaAuxGroupBox.TabStop = false;
            this.PelsaRaPlasmaAuxGroupBox.Text = Strings.PelsaraTitlePlasmaAux;
            // 
            // PelsaraPlasmaAuxGas_Mfc
            // 
            this.PelsaraPlasmaAuxGas_Mfc.AutoSize = true;
            this.PelsaraPlasmaAuxGas_Mfc.Location = new System.Drawing.Point(15, 39);
            this.PelsaraPlasmaAuxGas_Mfc.Name = "PelsaraPlasmaAuxGas_Mfc";
            this.PelsaraPlasmaAuxGas_Mfc.Size = new System.Drawing.Size(153, 17);
            this.PelsaraPlasmaAuxGas_Mfc.TabIndex = 6;
            this.PelsaraPlasmaAuxGas_Mfc.TabStop = true;
            this.PelsaraPlasmaAuxGas_Mfc.Text = Strings.Mfc;
            this.PelsaraPlasmaAuxGas_Mfc.UseVisualStyleBackColor = true;
            // 
            // PelsaraPlasmaAuxGas_Pfc
            // 
            this.PelsaraPlasmaAuxGas_Pfc.AutoSize = true;
            this.PelsaraPlasmaAuxGas_Pfc.Location = new System.Drawing.Point(15, 19);
            this.PelsaraPlasmaAuxGas_Pfc.Name = "PelsaraPlasmaAuxGas_Pfc";
            this.PelsaraPlasmaAuxGas_Pfc.Size = new System.Drawing.Size(156, 17);
            this.PelsaraPlasmaAuxGas_Pfc.TabIndex = 5;
            this.PelsaraPlasmaAuxGas_Pfc.TabStop = true;
            this.PelsaraPlasmaAuxGas_Pfc.Text = Strings.Pfc;
            this.PelsaraPlasmaAuxGas_Pfc.UseVisualStyleBackColor = true;
            // 
            // htsisGroupBox
            // 
            this.htsisGroupBox.Controls.Add(this.htsisInstalledCheckBox);
            this.htsisGroupBox.Location = new System.Drawing.Point(308, 276);
            this.htsisGroupBox.Name = "htsisGroupBox";
            this.htsisGroupBox.Size = new System.Drawing.Size(287, 49);
            this.htsisGroupBox.TabIndex = 10;
            this.htsisGroupBox.TabStop = false;
            this.htsisGroupBox.Text = Strings.HtsisGroupBoxLabel;
            // 
            // htsisInstalledCheckBox
            // 
            this.htsisInstalledCheckBox.AutoSize = true;
            this.htsisInstalledCheckBox.Location = new System.Drawing.Point(15, 19);
            this.htsisInstalledCheckBox.Name = "htsisInstalledCheckBox";
            this.htsisInstalledCheckBox.Size = new System.Drawing.Size(141, 17);
            this.htsisInstalledCheckBox.TabIndex = 9;
            this.htsisInstalledCheckBox.Text = Strings.HtsisInstalled;
            this.htsisInstalledCheckBox.UseVisualStyleBackColor = true;
            // 
            // _cellGasMFCGroupBox
            // 
            this._cellGasMFCGroupBox.Controls.Add(this._cellGasMFCCheckBox);
            this._cellGasMFCGroupBox.Location = new System.Drawing.Point(12, 456);
            this._cellGasMFCGroupBox.Name = "_cellGasMFCGroupBox";
            this._cellGasMFCGroupBox.Size = new System.Drawing.Size(287, 49);
            this._cellGasMFCGroupBox.TabIndex = 10;
            this._cellGasMFCGroupBox.TabStop = false;
            this._cellGasMFCGroupBox.Text = Strings.PelsaraCellGasMFC;
            // 
            // _cellGasMFCCheckBox
            // 
            this._cellGasMFCCheckBox.AutoSize = true;
            this._cellGasMFCCheckBox.Location = new System.Drawing.Point(15, 19);
            this._cellGasMFCCheckBox.Name = "_cellGasMFCCheckBox";
            this._cellGasMFCCheckBox.Size = new System.Drawing.Size(173, 17);
            this._cellGasMFCCheckBox.TabIndex = 9;
            this._cellGasMFCCheckBox.Text = Strings.CellGasMFCOptionInstalled;
            this._cellGasMFCCheckBox.UseVisualStyleBackColor = true;
            // 
            // _useVentStrapCheckbox
            // 
            this._useVentStrapCheckbox.AutoSize = true;
            this._useVentStrapCheckbox.Location = new System.Drawing.Point(322, 376);
            this._useVentStrapCheckbox.Name = "_useVentStrapCheckbox";
            this._useVentStrapCheckbox.Size = new System.Drawing.Size(80, 17);
            this._useVentStrapCheckbox.TabIndex = 9;
            this._useVentStrapCheckbox.Text = Strings.UseVentStrap;
            this._useVentStrapCheckbox.UseVisualStyleBackColor = true;
            // 
            // HardwareConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 530);
            this.Controls.Add(this._useVentStrapCheckbox);
            this.Controls.Add(this._cellGasMFCGroupBox);
            this.Controls.Add(this.htsisGroupBox);
            this.Controls.Add(this.PelsaRaPlasmaAuxGroupBox);
            this.Controls.Add(this.gamaPlasmaAuxGroupBox);
            this.Controls.Add(this.groupBoxChBGasChannel);
            this.Controls.Add(this.groupBoxAltOrO2GasMfc);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.plasmaStopSwitch);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.HwConfigApplyBtn);
            this.Controls.Add(this.HwConfigCancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HardwareConfigDialog";
            this.ShowIcon = false;
            this.Text = "Hardware Configuration";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxAltOrO2GasMfc.ResumeLayout(false);
            this.groupBoxAltOrO2GasMfc.PerformLayout();
            this.groupBoxChBGasChannel.ResumeLayout(false);
            this.groupBoxChBGasChannel.PerformLayout();
            this.gamaPlasmaAuxGroupBox.ResumeLayout(false);
            this.PelsaRaPlasmaAuxGroupBox.ResumeLayout(false);
            this.PelsaRaPlasmaAuxGroupBox.PerformLayout();
            this.htsisGroupBox.ResumeLayout(false);
            this.htsisGroupBox.PerformLayout();
            this._cellGasMFCGroupBox.ResumeLayout(false);
            this._cellGasMFCGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposes the components container when disposing is true, then lets Form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
