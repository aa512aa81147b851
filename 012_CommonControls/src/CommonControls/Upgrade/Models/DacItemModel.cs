/*
 * Represents one DAC entry of an upgrade file. Its index and description are fixed at
 * construction, while the DRC and KED value strings can be set later. The two-argument constructor
 * leaves both value strings null.
 */
namespace CommonControls.Upgrade.Models
{
    public class DacItemModel : IFileItemModel
    {
        private readonly int _dacIndex;
        private readonly string _dacDescription;

        public DacItemModel(int dacIndex, string dacDescription)
        {
            _dacIndex = dacIndex;
            _dacDescription = dacDescription;
        }

        public DacItemModel(int dacIndex, string dacDescription, string drcDacValue, string kedDacValue)
            :this(dacIndex, dacDescription)
        {
            DrcDacValue = drcDacValue;
            KedDacValue = kedDacValue;
        }

        public int DacIndex
        {
            get { return _dacIndex; }
        }

        public string DacDescription
        {
            get { return _dacDescription; }
        }

        public string DrcDacValue { get; set; }

        public string KedDacValue { get; set; }
    }
}
