using System.Text.RegularExpressions;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ReplacementTag
    {
        public string Tag { get; set;}

        /// <summary>
        /// Tag is used as a regex pattern, not literal text, and a null Tag or text throws.
        /// </summary>
        public bool IsFoundIn(string text)
        {
            return Regex.IsMatch(text, Tag);
        }
    }
}
