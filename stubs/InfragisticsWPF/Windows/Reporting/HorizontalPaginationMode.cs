// Stand-in for Infragistics WPF (Infragistics.Windows.Reporting.HorizontalPaginationMode): how content wider
// than a page is paginated.
namespace Infragistics.Windows.Reporting
{
    public enum HorizontalPaginationMode
    {
        Mosaic,
        Scale
    }
}
