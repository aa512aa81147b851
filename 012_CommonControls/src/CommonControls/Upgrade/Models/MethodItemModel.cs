/*
 * Holds one method entry of an upgrade file as read-only values: analyte, mass, mode, the cell gas
 * A and B values, Rpa and Rpq. MethodItemViewModel formats each number to two decimals for
 * display. It also checks whether the cell gas values are above zero to decide which channel the
 * entry uses.
 */
using DRALAREN.PelsaRa.Utility;

namespace CommonControls.Upgrade.Models
{
    public class MethodItemModel : IFileItemModel
    {
        private readonly string _analyte;
        private readonly double _mass;
        private readonly Mode _mode;
        private readonly float _cellGasA;
        private readonly float _cellGasB;
        private readonly float _rpa;
        private readonly float _rpq;

        public string Analyte
        {
            get { return _analyte; }
        }

        public double Mass
        {
            get { return _mass; }
        }

        public Mode Mode
        {
            get { return _mode; }
        }

        public float CellGasA
        {
            get { return _cellGasA; }
        }

        public float CellGasB
        {
            get { return _cellGasB; }
        }

        public float Rpa
        {
            get { return _rpa; }
        }

        public float Rpq
        {
            get { return _rpq; }
        }

        /// <summary>
        /// All fields are assigned here once and cannot change afterwards.
        /// </summary>
        public MethodItemModel(string analyte, double mass, Mode mode, float cellGasA, float cellGasB, float rpa, float rpq)
        {
            _analyte = analyte;
            _mass = mass;
            _mode = mode;
            _cellGasA = cellGasA;
            _cellGasB = cellGasB;
            _rpa = rpa;
            _rpq = rpq;
        }
    }
}
