namespace CommonControls.EnhancedSecurity
{
    /// <summary>
    /// The instrument application hands in its audit trail service here before it opens a part
    /// that audits its changes.
    /// </summary>
    public static class AuditTrailServiceLocator
    {
        public static IAuditTrailService AuditTrailService { get; set; }
    }
}
