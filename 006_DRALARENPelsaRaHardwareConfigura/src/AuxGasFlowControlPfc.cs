namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public class AuxGasFlowControlPfc : AuxGasFlowControl
    {
        /// <summary>
        /// Private, so only AuxGasFlowControl.Make creates this, through reflection on non-public
        /// constructors.
        /// </summary>
        private AuxGasFlowControlPfc()
        {
            _value = AuxGasFlowControlValue.Pfc;
        }
    }

    // ReSharper restore InconsistentNaming
}
