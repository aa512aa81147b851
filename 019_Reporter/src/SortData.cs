/*
 * Carries the attributes an analyte can be sorted by: mass, name, mode, acquisition-environment
 * and RF-power order strings, gas data and original position. An optional mixed-gas dictionary is
 * flattened at construction into a semicolon-joined name string and a matching array of flows.
 * MixedGasesEnabled reports whether that array is non-empty. ToString(IFormatProvider) lets a
 * custom formatter render the object, falling back to the plain ToString.
 */
using System;
using System.Collections.Generic;

namespace Reporter
{
    public class SortData : ISortData
    {
        private readonly double _mass;
        private readonly String _analyteName;
        private readonly ModeType _mode;
        private readonly int _originalOrder;
        private readonly String _acqEnvNameOrder;
        private readonly String _icpRfPowerOrder;
        private readonly float[] _gasFlowsData;
        // if Basic Gases used in a DRC Mix Gas mode the values could come through in a seperate collection as well as the total of all gas flows + dil gas
        private float[] _basicGasFlowsIfMixed;

        private readonly String _acqEnvName;
        private readonly string _gasName;

        private string _basicGasNamesIfMixed;
        private readonly Dictionary<string, float> _gasDataIfMixed;


        /// <summary>
        /// Passes null for the mixed-gas dictionary, so objects built this way never report mixed
        /// gases.
        /// </summary>
        public SortData(double mass, string analyteName, string acqEnvNameOrder, string icpRfPowerOrder, string acqEnvName, string gasName, float[] gasFlowsData, 
            ModeType mode, int originalOrder)
            : this(mass, analyteName, acqEnvNameOrder, icpRfPowerOrder, acqEnvName, gasName, gasFlowsData, null, mode, originalOrder)
        {

        }

        public SortData(double mass, string analyteName, string acqEnvNameOrder, string icpRfPowerOrder, String acqEnvName, string gasName, float[] gasFlowsData, Dictionary<string, float> gasDataIfMixed,
            ModeType mode, int originalOrder)
        {
            _mass = mass;
            _analyteName = analyteName;
            _mode = mode;
            _originalOrder = originalOrder;
            _acqEnvNameOrder = acqEnvNameOrder;
            _icpRfPowerOrder = icpRfPowerOrder;
            _gasFlowsData = gasFlowsData;
            _acqEnvName = acqEnvName;
            _gasName = gasName;
            _gasDataIfMixed = gasDataIfMixed;

            // Defaults are set before extraction, so a null or empty dictionary leaves an empty
            // array and an empty name string, and MixedGasesEnabled is false.
            _basicGasFlowsIfMixed = new float[0];
            _basicGasNamesIfMixed = "";

            ExtractMixedGases(gasDataIfMixed);

        }

        /// <summary>
        /// Names and flows are taken in one pass in dictionary enumeration order, so they line up
        /// index by index and each name keeps a trailing ";". Example: {"A": 1.0, "B": 2.5} gives
        /// "A;B;" and [1.0, 2.5].
        /// </summary>
        private void ExtractMixedGases(Dictionary<string, float> basicGasFlowsIfMixed)
        {
            if (basicGasFlowsIfMixed == null || basicGasFlowsIfMixed.Count == 0)
                return;

            _basicGasFlowsIfMixed.Initialize();
            _basicGasNamesIfMixed = "";
            List<float> basicMixedGasFlows = new List<float>();
            foreach (KeyValuePair<string, float> item in basicGasFlowsIfMixed)
            {
                _basicGasNamesIfMixed += item.Key + ";";
                basicMixedGasFlows.Add(item.Value);
            }
            _basicGasFlowsIfMixed = basicMixedGasFlows.ToArray();

        }

        public double Mass { get { return _mass; } }
        public string AnalyteName { get { return _analyteName; } }
        public String AcqEnvNameOrder { get { return _acqEnvNameOrder; } }
        public String IcpRfPowerOrder { get { return _icpRfPowerOrder; } }
        public String AcqEnvName { get { return _acqEnvName; } }
        public String GasName { get { return _gasName; } }
        public float[] GasFlowsData { get { return _gasFlowsData; } }

        /// <summary>
        /// True only when extraction found at least one mixed-gas entry.
        /// </summary>
        public bool MixedGasesEnabled
        {
            get
            {
                return _basicGasFlowsIfMixed.Length != 0;
            }
        }

        public float[] BasicGasFlowsIfMixed { get { return _basicGasFlowsIfMixed; } }
        public String BasicGasNamesIfMixed { get { return _basicGasNamesIfMixed; } }

        public ModeType Mode { get { return _mode; } }
        public int OriginalOrder { get { return _originalOrder; } }

        /// <summary>
        /// The dictionary as passed to the constructor, kept for derived classes next to its
        /// flattened form.
        /// </summary>
        protected Dictionary<string, float> GasDataIfMixed { get { return _gasDataIfMixed; } }

        /// <summary>
        /// A null provider, or one that returns no ICustomFormatter for this runtime type, falls
        /// back to the parameterless ToString; otherwise the formatter gets an empty format string
        /// and this object.
        /// </summary>
        public String ToString(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
                return this.ToString();
            ICustomFormatter customFormatter = formatProvider.GetFormat(this.GetType()) as ICustomFormatter;
            if (customFormatter != null)
                return customFormatter.Format("", this, formatProvider);
            else
                return ToString();
        }


    }
}
