namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces
{
    /// <summary>
    /// A sample pump. Speeds are in rpm; a negative speed turns counter-clockwise.
    /// </summary>
    public interface IPumpController
    {
        /// <summary>
        /// The speed set; setting one out of the pump's range throws ValueOutOfRanageException.
        /// </summary>
        double? Speed { get; set; }

        /// <summary>
        /// The speed the pump reports through diagnostics.
        /// </summary>
        double? DiagnosticSpeed { get; }

        /// <summary>
        /// The text of the pump's last action.
        /// </summary>
        string Status { get; }

        void SpeedUp();

        void SlowDown();

        void Fast();

        void Clockwise();

        void CounterClockwise();

        void Stop();
    }
}
