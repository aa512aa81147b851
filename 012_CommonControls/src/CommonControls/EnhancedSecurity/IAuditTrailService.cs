using System;

namespace CommonControls.EnhancedSecurity
{
    /// <summary>
    /// Enhanced security of the instrument application: whether changes are audited and challenged,
    /// asking the user for a change reason, and writing the audit trail.
    /// </summary>
    public interface IAuditTrailService
    {
        bool IsSecurityEnabled { get; }

        bool IsAuditingEnabled { get; }

        bool IsChallengingEnabled { get; }

        ESChallenge GetChangeReason(ESOperationType operationType, ESPermissionIndex permissionIndex);

        void WriteAuditTrail(ESChallenge challenge, ESOperationType operationType, string actionInfo, Guid guid);
    }
}
