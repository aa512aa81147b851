namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance
{
	/// <summary>
	/// Has no members of its own.
	/// </summary>
	public class MaintenanceController : IMaintenanceController
	{
	}
}
