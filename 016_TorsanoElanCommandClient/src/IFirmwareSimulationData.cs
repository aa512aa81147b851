namespace Torsano.Elan.CommandClient {
	/// <summary>
	/// Defines a set of data required in support
	/// of simulation of the firmware download process.
	/// </summary>
	public interface IFirmwareSimulationData {

		// indicates the type of firmware image sent to the Torsano instrument
		FWDownloadSimulationType SimulationData {
			// Only this choice is exposed; no image bytes are carried here.
			get;
		}
	}
}
