// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.HorizontalPaginationMode): how a report splits
// content wider than a page.
namespace Infragistics.Windows.Reporting
{
    public enum HorizontalPaginationMode
    {
        Mosaic
    }
}
