namespace DRALAREN.Lanritro.AcquisitionEnvironment
{
    /// <summary>
    /// The change an audit trail entry records.
    /// </summary>
    public enum AcqEnvProfileAction
    {
        Create,
        Remove,
        Flow,
        Settling,
        Pressurize,
        Exhaust,
        Channel
    }
}
