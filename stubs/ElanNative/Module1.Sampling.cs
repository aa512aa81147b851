using System;

// Stand-in for the native instrument application's sampling globals and its batch analysis that 022
// calls. Plain: the flags are kept here; a batch run is handed to what the host program set, which
// reports the result back to the managed layer as the application does.
public static unsafe partial class Module1
{
    /// <summary>Nonzero when manual samples are written to the dataset.</summary>
    public static int bSampleWriteToDataset;

    /// <summary>Nonzero while an acquisition runs.</summary>
    public static int g_bAcquisitionInProgress;

    /// <summary>Nonzero when the configured autosampler and its tray are usable.</summary>
    public static int g_bAutosamplerValid;

    /// <summary>
    /// The application's run of the sample batch rows from..to. The host program sets it.
    /// </summary>
    public static Action<int, int> SampleBatchHandler;

    /// <summary>Runs the batch rows from..to; the acquisition is in progress while it runs.</summary>
    public static void AnalyzeSampleBatch(int from, int to)
    {
        Action<int, int> handler = SampleBatchHandler;
        if (handler == null)
        {
            return;
        }
        g_bAcquisitionInProgress = 1;
        try
        {
            handler(from, to);
        }
        finally
        {
            g_bAcquisitionInProgress = 0;
        }
    }
}
