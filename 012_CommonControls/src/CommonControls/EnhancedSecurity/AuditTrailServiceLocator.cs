using System;

namespace CommonControls.EnhancedSecurity
{
    /// <summary>
    /// The instrument application hands in its audit trail service here. Until it does, security,
    /// auditing and challenging are off.
    /// </summary>
    public static class AuditTrailServiceLocator
    {
        public static IAuditTrailService AuditTrailService { get; set; } = new SecurityOffAuditTrailService();

        /// <summary>
        /// Nothing is audited or challenged: a change needs no reason and nothing is written.
        /// </summary>
        private class SecurityOffAuditTrailService : IAuditTrailService
        {
            public bool IsSecurityEnabled
            {
                get { return false; }
            }

            public bool IsAuditingEnabled
            {
                get { return false; }
            }

            public bool IsChallengingEnabled
            {
                get { return false; }
            }

            public ESChallenge GetChangeReason(ESOperationType operationType, ESPermissionIndex permissionIndex)
            {
                return new ESChallenge { ChallengeResult = ESChallenge_Result.AutomaticallyAccepted };
            }

            public void WriteAuditTrail(ESChallenge challenge, ESOperationType operationType, string actionInfo, Guid guid)
            {
            }
        }
    }
}
