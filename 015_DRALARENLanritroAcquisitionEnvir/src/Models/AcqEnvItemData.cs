namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// What the controller hands back to the instrument application: the shared delays, the
    /// environments and their types.
    /// </summary>
    public class AcqEnvItemData
    {
        public int PressurizeDelay { get; set; }
        public int ExhaustDelay { get; set; }
        public int ChannelDelay { get; set; }
        public AcqEnvItemModelCollection AcqEnvItems { get; set; }
        public AcqEnvTypeList AcqEnvTypeList { get; set; }
    }
}
