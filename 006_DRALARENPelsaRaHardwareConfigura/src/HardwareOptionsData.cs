/*
 * Mutable record of hardware options, one enum property per option. The parameterless constructor
 * sets the defaults that ConfigTableReader keeps for options missing from a table. The copy
 * constructor and Copy duplicate every property, and the three derived flags are computed from
 * stored values with no setters.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class HardwareOptionsData
    {
        public HardwareOptionsData()
        {
            RoughingPump = RoughingPumpValue.L40;
            TurboPump = TurboPumpValue.L350;
            GenericSpeedContact = RoughingPumpSpeedContactValue.Disabled;
            ExhaustFanContact = ExhaustFanContactValue.Plasma;
            ChillerContact = ChillerContactValue.NormallyOpen;
            PlasmaStopSwitch = PlasmaStopValue.IcmJumper;
            PlasmaGasFlowControlType = PlasmaGasFlowControlValue.PfcPineCone;
            AuxGasFlowControlType = AuxGasFlowControlValue.Pfc;
            MakeupGasType = MakeupGasValue.Default;
            AltGasType = AltGasValue.Default;
            HighThroughputSampleIntroSystemType = HighThroughputSampleIntroSystemValue.NotInstalled;
            // CellGasMFC defaults to Enabled, unlike the other on/off options, so a table without
            // its mnemonic reports it as enabled.
            CellGasMFC = CellGasMFCValue.Enabled;
            VentStrapType = VentStrapValue.Disabled;
        }

        /// <summary>
        /// Fills every property from src; a null src throws on the first property read.
        /// </summary>
        public HardwareOptionsData(HardwareOptionsData src)
        {
            Copy(src);
        }

        /// <summary>
        /// A property added to the class must also be copied here, or copies will not carry it.
        /// </summary>
        public void Copy(HardwareOptionsData src)
        {
            RoughingPump = src.RoughingPump;
            TurboPump = src.TurboPump;
            GenericSpeedContact = src.GenericSpeedContact;
            ExhaustFanContact = src.ExhaustFanContact;
            ChillerContact = src.ChillerContact;
            PlasmaStopSwitch = src.PlasmaStopSwitch;
            PlasmaGasFlowControlType = src.PlasmaGasFlowControlType;
            AuxGasFlowControlType = src.AuxGasFlowControlType;
            MakeupGasType = src.MakeupGasType;
            AltGasType = src.AltGasType;
            HighThroughputSampleIntroSystemType = src.HighThroughputSampleIntroSystemType;
            CellGasMFC = src.CellGasMFC;
            VentStrapType = src.VentStrapType;
        }

        public RoughingPumpValue RoughingPump { get; set; }

        public TurboPumpValue TurboPump { get; set; }

        public RoughingPumpSpeedContactValue GenericSpeedContact { get; set; }

        public ExhaustFanContactValue ExhaustFanContact { get; set; }

        public ChillerContactValue ChillerContact { get; set; }

        public PlasmaStopValue PlasmaStopSwitch { get; set; }

        public PlasmaGasFlowControlValue PlasmaGasFlowControlType { get; set; }

        public AuxGasFlowControlValue AuxGasFlowControlType { get; set; }

        public MakeupGasValue MakeupGasType { get; set; }

        public AltGasValue AltGasType { get; set; }

        public HighThroughputSampleIntroSystemValue HighThroughputSampleIntroSystemType { get; set; }

        public CellGasMFCValue CellGasMFC { get; set; }
        
        public VentStrapValue VentStrapType { get; set; }

        public bool MakeupGasOptionInstalled
        {
            // Anything other than Default counts as installed, so Mfc reports true.
            get { return MakeupGasType != MakeupGasValue.Default; }
        }

        public bool AltGasOptionInstalled
        {
            get { return AltGasType != AltGasValue.Default; }
        }

        public bool PlasmaAuxMfcOptionInstalled
        {
            // True only when both plasma and auxiliary flow control are Mfc; either one alone
            // gives false.
            get { return PlasmaGasFlowControlType == PlasmaGasFlowControlValue.Mfc &&
                         AuxGasFlowControlType == AuxGasFlowControlValue.Mfc; }
        }
    }
}
