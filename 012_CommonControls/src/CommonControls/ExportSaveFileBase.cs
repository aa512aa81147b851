/*
 * Builds a file dialog filter that lists both Excel formats, with the format the installed Excel
 * supports put first.
 */
namespace CommonControls
{
    public abstract class ExportSaveFileBase
    {
        protected ExportSaveFileBase()
        {
            Filter = GetDefaultFilter(ExcelHelper.IsXlsxSupported());
        }
        protected static readonly string XlsxFilter = Strings.ExcelExportFilterXlsx + " (*.xlsx)|*.xlsx";
        protected static readonly string XlsFilter = Strings.ExcelExportFilterXls + " (*.xls)|*.xls";

        public string Filter { get; protected set; }

        protected string GetDefaultFilter(bool isXlsxExcelInstalled)
        {
            // Each part has the "description (*.ext)|*.ext" form, so the joined string gives two
            // filter entries, and the first one is the dialog's default.
            return !isXlsxExcelInstalled ? XlsFilter + "|" + XlsxFilter : XlsxFilter + "|" + XlsFilter;
        }
    }
}
