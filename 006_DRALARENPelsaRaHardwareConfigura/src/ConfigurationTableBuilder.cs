/*
 * Fills the ###lines### and ###name### placeholders; the line count is the number of
 * Environment.NewLine matches minus one, so 10 newlines give 9.
 */
using System;
using System.Text.RegularExpressions;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigurationTableBuilder
    {
        public static string FillHeader(string text, string name)
        {
            text = text.Replace("###lines###", CountNewLines(text).ToString());
            text = text.Replace("###name###", name);
            return text;
        }

        private static int CountNewLines(string text)
        {
            return Regex.Matches(text, Environment.NewLine).Count - 1;
        }
    }
}
