/*
 * Reads the Excel COM registration under HKEY_CLASSES_ROOT to tell whether Excel is present and
 * whether it can write .xlsx. GetExcelExporterType uses both checks to pick one of two exporter
 * types supplied by the caller.
 */
using Microsoft.Win32;
using System;

namespace CommonControls
{
    public class ExcelHelper
    {
        public static bool IsXlsxSupported()
        {
            var currentVersion = Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer");

            if (currentVersion == null)
            {
                return false;
            }

            // The key's default value holds the current ProgID, such as "Excel.Application.16",
            // whose last dot-separated part is the version number.
            var version = (string) currentVersion.GetValue(null);
            var versionParts = version.Split(new[] {'.'});
            int versionNumber;
            if (!int.TryParse(versionParts[versionParts.GetLength(0) - 1], out versionNumber))
            {
                // A non-numeric last part counts as version 0, so the method returns false rather
                // than throwing.
                versionNumber = 0;
            }

            return version.StartsWith("Excel.Application.")
                   && versionNumber >= 12; // OpenXML did not exist before Excel 2007 that uses .xls version 12
        }

        public static bool IsExcelInstalled()
        {
            return Registry.ClassesRoot.OpenSubKey("Excel.Application") != null;
        }

        public static Type GetExcelExporterType(Type infragisticsGraphExcelExporter,
            Type microsoftGraphExcelExporter)
        {
            // The second type is returned only when Excel is registered and its version is 12 or
            // later; otherwise the first type is the fallback.
            if (!IsExcelInstalled() || !IsXlsxSupported())
            {
                return infragisticsGraphExcelExporter;
            }
            return microsoftGraphExcelExporter;
        }
    }
}
