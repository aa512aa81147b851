using System;

namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// The FIAS flow injection unit, handed in by the instrument application.
    /// </summary>
    public interface IFIASController
    {
        /// <summary>
        /// The autosampler location of the reference solution; negative when none is set.
        /// </summary>
        short RefASLocation { get; set; }

        void Initialize();

        void RunCurrentStep();

        void RunCurrentProgram();

        event EventHandler<FiasStatusEventArgs> StatusChanged;

        event EventHandler<FiasEnableControlsEventArgs> EnableControlsChanged;
    }

    public class FiasStatusEventArgs : EventArgs
    {
        public FiasStatusEventArgs(string status)
        {
            Status = status;
        }

        public string Status { get; private set; }
    }

    public class FiasEnableControlsEventArgs : EventArgs
    {
        public FiasEnableControlsEventArgs(bool enable)
        {
            Enable = enable;
        }

        public bool Enable { get; private set; }
    }
}
