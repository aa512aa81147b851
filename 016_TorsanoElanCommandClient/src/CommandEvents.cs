namespace Torsano.Elan.CommandClient
{
    /// <summary>
    /// delegate for processing the received socket messages asynchronously
    /// OnCommandReceived event will be triggered in the asynchronous function
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CommandReceivedEventHandler(object sender, CommandEventArgs e);

    /// <summary>
    /// delegate for the failure of sending a command
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CommandSendingFailedEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// delegate for the action of command sending
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CommandSentEventHandler(object sender, CommandEventArgs e);


    // Use this enum to determine sent non-busy and busy command type, so have an oppotunity to parse it
    public enum CommandType
    {
        /// <summary>
        /// PacketExtractor sets these from the four-character type field of a received header, for
        /// example " FWV". Any field it does not match becomes UNKNOWN.
        /// </summary>
        FWV,

        /// <summary>
        /// The CT response is passed on twice: as raw text and as an extracted version.
        /// </summary>
        CT,

        /// <summary>
        /// The ST response text is passed on unchanged.
        /// </summary>
        ST,

        // "DOK" received when done downloading main inst firmware App/Boot/GlobaL XML file
        DC,

        /// <summary>
        /// Pelsara Reset command
        /// </summary>
        RC,

        /// <summary>
        /// Clears the slave processor errors
        /// </summary>
        EW,

        /// <summary>
        /// Returns the PostTestFatalErrors as hexadecimal number
        /// </summary>
        EF,

        // Firmware Version Inquiry - send back the versions of the DC FPGAs
        XV,

        // for other cmds
        UNKNOWN
    }

    /// <summary>
    /// delegate for connecting failed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ConnectingFailedEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// delegate for connecting successed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ConnectingSucceededEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// For entire instrument, it has status : Unknown, Connected, Disconnected 
    /// while for each client itself has two status : connected or disconnected 
    /// </summary>
    public enum ConnectionState
    {
        Unknown,

        Connected,

        Disconnected
    }

    /// <summary>
    /// delegate for disconnected event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void DisconnectedEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// Outcome of an update or reconnect step. The reconnect path shown here yields only Success or
    /// FailReset.
    /// </summary>
    public enum ActionResultType
    {
        Success,

        FailLostComm,

        TimeoutConfig,

        TimeoutInstMain,

        TimeoutFpga,

        TimeoutBootCode,

        TimeoutXml,

        TimeoutReset,

        /// <summary>
        /// This is also reported when a reconnect fails, not only when a reset fails.
        /// </summary>
        FailReset,

        FailFirmwareFile,

        Running,

        FailIpAdapterTimeout,

        FailNoActions,
        FailWriteXml,
        /// <summary>
        /// The EF response raises its own fatal-error event rather than this value.
        /// </summary>
        FirmwareFatalError,

        /// <summary>
        /// FWDownload's result before any action or check has set one.
        /// </summary>
        Unknown,

        PingFailed,

        FilesMissing
    }
}
