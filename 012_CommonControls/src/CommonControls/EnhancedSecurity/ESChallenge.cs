namespace CommonControls.EnhancedSecurity
{
    public enum ESChallenge_Result
    {
        None,
        Accepted,
        AutomaticallyAccepted,
        Rejected,
        Cancelled
    }

    public enum ESOperationType
    {
        UpgradeTool,
        AcquisitionProfileCtrl
    }

    public enum ESPermissionIndex
    {
        Change,
        UD_MethodEdit,
        UD_MethodUpgradeDac,
        UD_MethodUpgradeSmartTune
    }

    /// <summary>
    /// The answer to a change challenge: its result and the reason given for the change.
    /// </summary>
    public class ESChallenge
    {
        public ESChallenge_Result ChallengeResult { get; set; }

        public string Reason { get; set; }

        public bool Signed { get; set; }

        /// <summary>
        /// Prepares an audited change that is not signed: it counts as accepted without a prompt.
        /// </summary>
        public void InitWithoutSigning()
        {
            Signed = false;
            ChallengeResult = ESChallenge_Result.AutomaticallyAccepted;
        }
    }
}
