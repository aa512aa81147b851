/*
 * Contract for an instrument connection: connect, disconnect and send command strings, with
 * completion and network alive/dead outcomes reported through events.
 */
namespace Torsano.Elan.CommandClient
{
    public interface ICommunicationInterface
    {
        event CommunicationEvents.ConnectionComplete ConnectionCompleted;
        event CommunicationEvents.ReconnectionComplete ReconnectionCompleted;
        event CommunicationEvents.NetworkAlivedEventHandler NetworkAlived;
        event CommunicationEvents.NetworkDeadEventHandler NetworkDead;
        bool Connected { get; }
        void SendCommand(string command);
        void ConnectToServer();
        void DisconnectFromServer();
    }
}
