// Stand-in for the native instrument application's CPKIWrap, the object that hands the managed
// layer (022) to the application and that CUNexus holds by pointer. Plain: it only carries an id.
public struct CPKIWrap
{
    public int Id;
}
