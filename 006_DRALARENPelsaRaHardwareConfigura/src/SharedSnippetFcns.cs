/*
 * Edits configuration table text whose first token is a line count, optionally followed by a dCT
 * token, and writes the results to files. In UpdateCfgFile, AppendSnippet raises the count by the
 * snippet's line count and inserts the snippet before the first "mPL"; SaveConfigTableToFile then
 * writes the table. The file helpers catch every exception and report false.
 */
using System;
using System.IO;
using System.Linq;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public static class SharedSnippetFcns
    {
        public static bool UpdateCfgFile(string currentConfigTable, string newSnippet, string pathToCfgTableFile)
        {
            var newConfigTable = AppendSnippet(currentConfigTable, newSnippet);
            // Empty means the table lacked "mPL", the snippet had no lines, or the leading count
            // was not an integer.
            if (String.IsNullOrEmpty(newConfigTable))
                return false;

            return SaveConfigTableToFile(newConfigTable, pathToCfgTableFile);
        }

        public static bool ReadFile(string filename, out string fileContents)
        {
            // Set before the try so that the out value is an empty string when the read fails.
            fileContents = "";
            try
            {
                using (var reader = new StreamReader(filename))
                {
                    fileContents = reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool SaveConfigTableToFile(string newConfigTable, string pathToCfgFile)
        {
            try
            {
                using (var textWriter = new StreamWriter(pathToCfgFile))
                {
                    textWriter.Write(newConfigTable);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static string CreateCfgTableNewLinesWithCmd(string configTable, string snippet)
        {
            var snippetLines = SnippetLines(snippet);
            if (snippetLines == 0) return "";

            var configTableLines = ConfigTableLines(configTable);
            if (configTableLines == 0) return "";

            // Example: a table starting "5 dCT" plus a two-line snippet gives 7.
            var newLines = configTableLines + snippetLines;

            return AppendNewLinesAndCmd(configTable, newLines);
        }

        public static string CreateCfgTable(string configTable, string snippet)
        {
            var renumberedConfigTable = CreateCfgTableNewLinesWithCmd(configTable, snippet);
            // Here the snippet goes at the end, and a failed renumbering leaves the snippet alone.
            return renumberedConfigTable + snippet;
        }

        private static string AppendSnippet(string configTable, string snippet)
        {
            if (!configTable.Contains("mPL")) return "";

            string renumberedConfigTable = CreateCfgTableNewLinesWithCmd(configTable, snippet);
            if (String.IsNullOrEmpty(renumberedConfigTable)) return "";

            // IndexOf finds the first "mPL", so the snippet lands before that occurrence.
            var indexOfLastLine = renumberedConfigTable.IndexOf("mPL");
            
            return InsertSnippet(snippet, renumberedConfigTable, indexOfLastLine);
        }

        private static string InsertSnippet(string snippet, string renumberedConfigTable, int indexOfLastLine)
        {
            int offset = indexOfLastLine;
            if (renumberedConfigTable.Length < offset)
                return "";

            // TrimEnd drops the snippet's trailing newlines, so exactly one CRLF separates it from
            // the "mPL" text.
            return renumberedConfigTable.Insert(offset, snippet.TrimEnd() + "\r\n");
        }

        private static string AppendNewLinesAndCmd(string configTable, int newNumLines)
        {
            var configTableWithoutLineCount = RemoveCfgTableLineCount(configTable);
            var startsWithCmd = configTableWithoutLineCount.StartsWith(" dCT ".Trim());
            // With 7 lines, "5 dCT a" becomes "7 dCT a", and "5 a" becomes "7 dCT a", gaining the
            // token.
            return String.Concat(newNumLines, startsWithCmd ? " " : " dCT ", configTableWithoutLineCount);
        }

        private static string RemoveCfgTableLineCount(string configTable) 
        {
            string[] splitStrSet = SplitCfgTable(configTable);
            string configNumberStr = splitStrSet[0].Trim();
            int charCount = configNumberStr.Length;
            // Removes as many leading characters as the count token has, e.g. one for "5";
            // TrimStart then drops the space before the rest.
            string configTableWithoutLineCount = configTable.Remove(0, charCount);
            return configTableWithoutLineCount.TrimStart();
        }

        private static int ConfigTableLines(string configTable)
        {
            var splitStrSet = SplitCfgTable(configTable);
            var configNumberStr = splitStrSet[0];
            int configNumber;
            bool success = int.TryParse(configNumberStr, out configNumber);
            // A non-numeric first token, such as in a table starting "dCT", gives 0, which the
            // caller treats as failure.
            if (!success) return 0;
            return configNumber;
        }

        private static string[] SplitCfgTable(string configTable)
        {
            // A null separator array splits on any whitespace, and empty entries are dropped, so
            // the first token is the first word.
            return configTable.Split(default(char[]), StringSplitOptions.RemoveEmptyEntries);
        }

        private static int SnippetLines(string snippet)
        {
            var lines = snippet.Split('\n');
            // Splitting on the newline character keeps carriage returns; two CRLF-terminated lines
            // give two pieces plus a trailing empty one, counting 2.
            return lines.Count(snpLine => !String.IsNullOrEmpty(snpLine));
        }

        public static bool AppendToFile(string value, string pathToFile)
        {
            return WriteToFile(value, pathToFile, true);
        }

        public static void ClearFile(string pathToFile)
        {
            // Opening with append false truncates the file; the false return on failure is
            // discarded.
            WriteToFile("", pathToFile, false);
        }

        private static bool WriteToFile(string value, string pathToFile, bool appendMode)
        {
            try
            {
                using (var writer = new StreamWriter(pathToFile, appendMode))
                {
                    writer.Write(value);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }

}
