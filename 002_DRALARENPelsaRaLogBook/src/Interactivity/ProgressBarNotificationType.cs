namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    /// <summary>
    /// Startup shows the progress box, Shutdown closes it.
    /// </summary>
    public enum ProgressBarNotificationType
    {
        Startup,
        Shutdown
    }
}
