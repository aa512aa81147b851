// Stand-in for Infragistics WPF (Infragistics.Common.LinearScale, assembly DataChart3D): the linear value scale of a
// 3D chart, kept as a resource. Plain.
namespace Infragistics.Common
{
    public class LinearScale
    {
    }
}
