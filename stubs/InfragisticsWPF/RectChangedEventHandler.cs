// Stand-in for Infragistics WPF (Infragistics.RectChangedEventHandler).
namespace Infragistics
{
    public delegate void RectChangedEventHandler(object sender, RectChangedEventArgs e);
}
