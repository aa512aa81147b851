/*
 * Holds one acquisition environment entry: its name, gas name and integer mode, all set in the
 * constructor and still writable afterwards.
 */
namespace CommonControls.Upgrade.Models
{
    public class AcqEnvItemModel
    {
        public string AcqEnvName { get; set; }
        public string GasName { get; set; }
        public int Mode { get; set; }

        public AcqEnvItemModel(string _acqEnvName, string _gasName, int _mode)
        {
            AcqEnvName = _acqEnvName;
            GasName = _gasName;
            Mode = _mode;
        }
    }
}
