namespace Torsano.Elan.MNexusLayer
{
    /// <summary>
    /// Remote clients read these numbers, so keep each value fixed; renumbering would break clients
    /// built against the old codes.
    /// </summary>
    public enum EnumResponseType
    {
        rspInitData = 0,
        rspAcqDataReady = 1,
        rspElanInstrumentStatus = 2,
        rspElanError = 3,
        rspAcqStarted = 4,
        rspAcqOver = 5,
        rspGivingControlToRemoteClient = 6,
        rspRequestRemoteClientToClose = 7,
        rspAcknowledgement = 8,
        rspElectronicsSettlingTime = 9,
        rspReadyForAcquisition = 10,
        rspAcquisitionEnvList = 11,

        rspTSTForMeteor = 100,
    }



    public enum EnumErrorType
    {
        errtypeSeverityError = 0,
    }



    public enum EnumErrorCode
    {
        errcodeGeneric = 0,                     // Generic Error
        errcodeSystemUnavailable = 1,           // Electronics of the system unavailable
        /// <summary>
        /// Reports the end of errcodeSystemUnavailable, not a new fault.
        /// </summary>
        errcodeSystemUnavailableCleared = 2,    // Electronics of the system available. 
        errcodeMethodDownload = 3,              // Enumerated type for the method download

    }
}
