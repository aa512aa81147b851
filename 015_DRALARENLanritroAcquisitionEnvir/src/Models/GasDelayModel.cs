namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// The three delays that all acquisition environments share.
    /// </summary>
    public class GasDelayModel
    {
        public int PressurizeDelay { get; set; }
        public int ExhaustDelay { get; set; }
        public int ChannelDelay { get; set; }
    }
}
