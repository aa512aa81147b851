namespace Torsano.Elan.MNexusLayer
{
    /// <summary>
    /// Three callback signatures, each taking one string and returning nothing.
    /// </summary>
    public delegate void DataPush(string sXML);
    public delegate void DoElanCommand(string command);
    public delegate void DoElanRemoteCommand(string cmd);
}
