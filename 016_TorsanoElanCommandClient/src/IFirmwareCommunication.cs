/*
 * Contract for talking to instrument firmware on top of ICommunicationInterface: results come back
 * through events (versions, configuration and state tables, download completion, fatal errors),
 * while callers issue download, reset and reconnect commands.
 */
namespace Torsano.Elan.CommandClient {
	public interface IFirmwareCommunication : ICommunicationInterface {
		/// <summary>
		/// Handler signatures come from the delegate types in CommunicationEvents.
		/// </summary>
		event CommunicationEvents.FirmwareVersionReceived FirmwareVersionReceived;
		event CommunicationEvents.ConfigTableReceived ConfigTableReceived;
		event CommunicationEvents.ConfigTableFragmentReceived ConfigTableFragmentReceived;
		event CommunicationEvents.StateTableReceived StateTableReceived;
		event CommunicationEvents.FpgaVersionsReceived FpgaVersionsReceived;
		event CommunicationEvents.FirmareFileDownloadComplete FirmwareFileDownloadComplete;
		event CommunicationEvents.FirmwareFatalErrorReceived FirmwareFatalErrorReceived;

		string InstrumentIpAddress { get; }

		void DownloadFirmwareFile(string fullPathName);
		void ResetFirmware();
		void Reconnect(string instrumentIpAddress);
	}
}
