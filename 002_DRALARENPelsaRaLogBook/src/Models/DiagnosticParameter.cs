/*
 * Plain data holder pairing a parameter name with its display name and unit.
 */
namespace DRALAREN.PelsaRa.LogBook.Models
{
    public class DiagnosticParameter
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Unit { get; set; }
    }
}
