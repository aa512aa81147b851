/*
 * Reads a header name from configuration-table text and compares it with a header reported by an
 * instrument. Equality allows an exact match or one of two fixed tables that map each
 * configuration-file name to other accepted instrument names.
 */
using System.Text.RegularExpressions;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigurationTable
    {
        private readonly string _header;

        private const string LineSeparator = "\\r\\r\\n";
        private const int HeaderLineIndex = 1;
        private const int HeaderTokenIndex = 0;

        public ConfigurationTable(string text)
        {
            // The regex matches CR CR LF and splits only at the first match. The header is the
            // first token of everything after it. Text without that separator leaves _header null,
            // and IsEqualTo then matches only a null argument.
            var lines = new Regex(LineSeparator).Split(text, 2);
            if (lines.GetLength(0) > 1)
            {
                _header = ExtractHeaderFrom(lines[HeaderLineIndex]);
            }
        }

        public static string ExtractHeaderFrom(string line)
        {
            // Splits on single spaces or tabs without dropping empties: "QMfcPneumatic 12" gives
            // "QMfcPneumatic", but a leading space gives an empty first token.
            string[] tokens = Regex.Split(line, " |\\t");
            return tokens.GetLength(0) > 0 ? tokens[HeaderTokenIndex] : "";
        }

        public bool IsEqualTo(string options)
        {
            return AreHeadersEqual(options, _header);
        }

        /// <summary>
        /// Argument order matters because both switches key on fromConfigFile. ("SPfcPneumatic",
        /// "SPfcVarmeca") is equal but the reverse is not, and "SPfcPneumatic" also accepts
        /// "ICPMS-MISR-DualCell".
        /// </summary>
        public static bool AreHeadersEqual(string fromConfigFile, string fromInstrument)
        {
            if (fromConfigFile == fromInstrument)
            {
                return true;
            }
            return AreHeadersEqualForPrePumpConfigFile(fromConfigFile, fromInstrument)
                        || AreHeadersEqualForPumpConfigFile(fromConfigFile, fromInstrument);
        }

        private static bool AreHeadersEqualForPrePumpConfigFile(string fromConfigFile, string fromInstrument)
        {
            switch (fromConfigFile)
            {
                case "QPfcPneumatic":
                    return (fromInstrument == "ICPMS-MISR");
                case "QMfcPneumatic":
                    return (fromInstrument == "ICPMS-MISR-MFC");
                case "SPfcPneumatic":
                case "XPfcPneumatic":
                case "DPfcPneumatic":
                    return (fromInstrument == "ICPMS-MISR-DualCell");
                case "SMfcPneumatic":
                case "XMfcPneumatic":
                case "DMfcPneumatic":
                    return (fromInstrument == "ICPMS-MISR-DualCell-MFC");
                default:
                    return false;
            }
        }

        private static bool AreHeadersEqualForPumpConfigFile(string fromConfigFile, string fromInstrument)
        {
            switch (fromConfigFile)
            {
                case "SPfcPneumatic":
                    return (fromInstrument == "SPfcVarmeca");
                case "SMfcPneumatic":
                    return (fromInstrument == "SMfcVarmeca");
                case "QPfcPneumatic":
                    return (fromInstrument == "QPfcVarmeca");
                case "QMfcPneumatic":
                    return (fromInstrument == "QMfcVarmeca");
                case "XPfcPneumatic":
                    return (fromInstrument == "XPfcVarmeca");
                case "XMfcPneumatic":
                    return (fromInstrument == "XMfcVarmeca");
                case "DPfcPneumatic":
                    return (fromInstrument == "DPfcVarmeca");
                case "DMfcPneumatic":
                    return (fromInstrument == "DMfcVarmeca");
                default:
                    return false;
            }
        }
    }
}
