// Stand-in for the instrument application's enhanced security, as the upgrade and acqenv verbs hand it
// to CommonControls' AuditTrailServiceLocator: auditing, challenging and security all on, and each
// change challenge answered as the host's input says (accepted with a reason, or rejected).
using System;
using System.IO;
using CommonControls.EnhancedSecurity;

namespace ElanHost
{
    public class HostAuditTrailService : IAuditTrailService
    {
        private readonly TextWriter output;
        private readonly string reason;

        /// <summary>
        /// A null reason rejects every challenge.
        /// </summary>
        public HostAuditTrailService(string reason, TextWriter output)
        {
            this.reason = reason;
            this.output = output;
        }

        /// <summary>
        /// The service that the host's input line "audit REASON|reject" asks for: this one, answering
        /// each challenge with REASON or, for "reject", rejecting it; without the line (null), security off.
        /// </summary>
        public static IAuditTrailService For(string audit, TextWriter output)
        {
            return audit == null ? new SecurityOffAuditTrailService() : (IAuditTrailService)new HostAuditTrailService(audit == "reject" ? null : audit, output);
        }

        public bool IsSecurityEnabled
        {
            get { return true; }
        }

        public bool IsAuditingEnabled
        {
            get { return true; }
        }

        public bool IsChallengingEnabled
        {
            get { return true; }
        }

        public ESChallenge GetChangeReason(ESOperationType operationType, ESPermissionIndex permissionIndex)
        {
            ESChallenge challenge = new ESChallenge
            {
                ChallengeResult = reason == null ? ESChallenge_Result.Rejected : ESChallenge_Result.Accepted,
                Reason = reason,
                Signed = reason != null
            };
            output.WriteLine("challenge {0} {1}: {2}", operationType, permissionIndex, challenge.ChallengeResult);
            return challenge;
        }

        public void WriteAuditTrail(ESChallenge challenge, ESOperationType operationType, string actionInfo, Guid guid)
        {
            output.WriteLine("audit trail {0}: {1} ({2})", operationType, actionInfo, challenge.Reason);
        }
    }
}
