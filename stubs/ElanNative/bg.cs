// Stand-in for the native instrument application's application id type that 022's
// ApplicationBaseWrapper hands back (GetAppId). Plain: it only carries the id.
namespace ATL
{
    public struct bg
    {
        public int Id;
    }
}
