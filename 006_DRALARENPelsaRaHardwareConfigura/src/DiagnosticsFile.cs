/*
 * Diagnostics output file name, written directly under the output path.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class DiagnosticsFile
    {
        public const string RelativePath = "";
        public const string Name = "Diagnostics.xml";
    }
}
