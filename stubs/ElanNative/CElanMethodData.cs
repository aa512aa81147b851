// Stand-in for the native instrument application's CElanMethodData, the method document. Plain: the
// values that 022 reads and writes, as Module1.LoadFile reads them from a method file.
public struct CElanMethodData
{
    public int UseFias;
    public int Replicates;
    /// <summary>Seconds per replicate.</summary>
    public double ReplicateTime;
    public CPumpSettings PumpSettings;
}
