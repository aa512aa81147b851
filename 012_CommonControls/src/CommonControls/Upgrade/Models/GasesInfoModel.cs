/*
 * Stores the name, integer gas type and mode of the two cell gases A and B; GasesInfoViewModel
 * reads and writes these fields.
 */
using DRALAREN.PelsaRa.Utility;

namespace CommonControls.Upgrade.Models
{
    public class GasesInfoModel
    {
        public string CellGasAName { get; set; }
        public int CellGasAType { get; set; }
        public Mode CellGasAMode { get; set; }
        public string CellGasBName { get; set; }
        public int CellGasBType { get; set; }
        public Mode CellGasBMode { get; set; }       
        public GasesInfoModel()
        {
        }
    }
}
