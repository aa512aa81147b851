// Stand-in for the instrument application's method data (InstrumentPanelExternalInterface's IMethodInfoData),
// which it hands to an external device UI when an acquisition starts. Plain: it names the method file.
using InstrumentPanelExternalInterface;

namespace ElanHost
{
    public class MethodInfoData : IMethodInfoData
    {
        public MethodInfoData(string methodFile)
        {
            MethodFile = methodFile;
        }

        /// <summary>
        /// The current method's file, by full path; null when the input opens none.
        /// </summary>
        public string MethodFile { get; private set; }
    }
}
