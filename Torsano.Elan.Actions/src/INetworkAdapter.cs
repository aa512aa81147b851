namespace Torsano.Elan.Actions
{
    /// <summary>
    /// The PC's network adapter that leads to the instrument.
    /// </summary>
    public interface INetworkAdapter
    {
        /// <summary>
        /// Gives the adapter the address it was created with.
        /// </summary>
        void SetIpAddress();

        /// <summary>
        /// Disables and enables the adapter, returning once it is up again.
        /// </summary>
        void Restart();
    }
}
