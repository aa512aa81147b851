// Stand-in for the instrument application's enhanced security when it is off, as the host hands it to
// CommonControls' AuditTrailServiceLocator where its input sets no audit trail service: nothing is audited or
// challenged, a change needs no reason and nothing is written.
using System;
using CommonControls.EnhancedSecurity;

namespace ElanHost
{
    public class SecurityOffAuditTrailService : IAuditTrailService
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
