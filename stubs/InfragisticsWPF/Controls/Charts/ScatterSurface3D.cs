// Stand-in for Infragistics WPF (Infragistics.Controls.Charts.ScatterSurface3D, assembly DataChart3D): the 3D
// surface chart, the points it is given and the rotation it is seen from. Plain: it draws nothing.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace Infragistics.Controls.Charts
{
    public class ScatterSurface3D : Control
    {
        public static readonly DependencyProperty RotationProperty = DependencyProperty.Register(
            "Rotation", typeof(Rotation3D), typeof(ScatterSurface3D), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ScatterSurface3D), new FrameworkPropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Rotation3D Rotation
        {
            get { return (Rotation3D)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }
    }
}
