/*
 * Pairs a placeholder with its replacement text and substitutes one for the other in a template;
 * equality compares both strings by value.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class Snippet
    {
        private readonly string _placeholder;
        private readonly string _replacement;

        public string Placeholder
        {
            get { return _placeholder; }
        }

        public string Replacement
        {
            get { return _replacement; }
        }

        public Snippet(string placeholder, string replacement)
        {
            _placeholder = placeholder;
            _replacement = replacement;
        }

        public string Replace(string template)
        {
            // string.Replace swaps every occurrence, matching ordinally; an empty or null
            // Placeholder makes it throw.
            return template.Replace(Placeholder, Replacement);
        }

        public override bool Equals(object o)
        {
            var cs = o as Snippet;
            if (cs == null)
            {
                return false;
            }
            return (Placeholder == cs.Placeholder && Replacement == cs.Replacement);
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals but puts every Snippet in the same
            // bucket.
            return 1;
        }
    }
}
