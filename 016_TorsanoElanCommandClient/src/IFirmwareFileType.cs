namespace Torsano.Elan.CommandClient {
	/// <summary>
	/// Defines a set of data required in support
	/// of the firmware download process.
	/// </summary>
	public interface IFirmwareFileType {
		// session status timeout while awaiting fw download to instrument
		int Timeout {
			get;
		}
		// name of firmware file to be used when creating a remote file for download
		string FileName {
			// Distinct from the full path given to DownloadFirmwareFile; this names only the
			// remote file.
			get;
		}
		// text that appears in the client main window status bar
		string StatusBarText {
			get;
		}
	}
}
