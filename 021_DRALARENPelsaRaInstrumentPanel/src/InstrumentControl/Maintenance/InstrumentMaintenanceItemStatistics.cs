namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance
{
    /// <summary>
    /// The usage statistics a maintenance item carries beside its count.
    /// </summary>
    public abstract class InstrumentMaintenanceItemStatistics
    {
    }

    /// <summary>
    /// Shared instance for items that carry no statistics.
    /// </summary>
    public sealed class InstrumentMaintenanceItemNoStatistics : InstrumentMaintenanceItemStatistics
    {
        public static readonly InstrumentMaintenanceItemNoStatistics Instance = new InstrumentMaintenanceItemNoStatistics();

        private InstrumentMaintenanceItemNoStatistics()
        {
        }
    }
}
