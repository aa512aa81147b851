namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class AuxGasFlowControlMfc : AuxGasFlowControl
    {
        /// <summary>
        /// Private, so only AuxGasFlowControl.Make creates this, through reflection on non-public
        /// constructors.
        /// </summary>
        private AuxGasFlowControlMfc()
        {
            _value = AuxGasFlowControlValue.Mfc;
        }
    }

    // ReSharper restore InconsistentNaming
}
