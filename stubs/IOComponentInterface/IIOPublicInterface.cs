// Stand-in for IOComponentInterface, the plug-in contract of the remote-test host that loads
// INexus (018). Only the members INexus implements and the host calls are here.
namespace IOComponentInterface
{
	public delegate void MessageReceivedDelegate(string msg);
	public delegate void CommErrorDelegate(string err);

	/// <summary>
	/// What the host sees of an I/O plug-in: start and stop it, send a message, and receive
	/// messages and errors through the two events.
	/// </summary>
	public interface IIOPublicInterface
	{
		bool Init();
		bool StartIO();
		bool StopIO();
		bool SendMessage(string msg);
		bool GetMessage(string msg);
		int GetError(string err);

		event MessageReceivedDelegate MessageReceived;
		event CommErrorDelegate CommError;
	}
}
