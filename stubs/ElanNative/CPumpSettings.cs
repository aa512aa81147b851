// Stand-in for the native instrument application's CPumpSettings, the peristaltic pump times of a
// method. Plain: the three times, in seconds.
public struct CPumpSettings
{
    public int SampleFlushTime;
    public int ReadDelayTime;
    public int WashTime;
}
