using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonControls.Gases;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// The names of the cell gases a new environment may use, in the order they are offered. The
    /// model X has no ammonia: its defaults and protected environments use methane for DRC instead.
    /// </summary>
    public class GasNameList : IEnumerable<string>
    {
        private readonly List<string> _gasNames;

        public GasNameList(bool isModelX)
        {
            _gasNames = StaticGasTypes.Gases
                .Where(gas => gas.Key != GasEnum.Undefined && gas.Key != GasEnum.NoGas)
                .Where(gas => !(isModelX && gas.Key == GasEnum.Ammonia))
                .Select(gas => gas.Value)
                .ToList();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _gasNames.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
