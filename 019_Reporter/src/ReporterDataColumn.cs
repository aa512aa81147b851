/*
 * Data column that can carry analyte sort data, so columns can be ordered by the ISortData
 * comparers, together with per-column QC state. A column built without sort data is an ordinary,
 * non-analyte column.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public class ReporterDataColumn : DataColumn, ISortData
    {
        readonly SortData _sortData;
        /// <summary>
        /// sortData defaults to null for plain columns, and IsAnalyteColumn tells the two kinds
        /// apart.
        /// </summary>
        public ReporterDataColumn(string columnName, SortData sortData = null) : base(columnName)
        {
            _sortData = sortData;
            // Created empty so callers can add failed sample indexes without a null check.
            SampleIndexFailedQc = new List<int>();
        }

        /// <summary>
        /// Each sort property reads through _sortData and throws NullReferenceException on a
        /// non-analyte column, so check IsAnalyteColumn first.
        /// </summary>
        public double Mass { get { return _sortData.Mass; } }
        public string AnalyteName { get { return _sortData.AnalyteName; } }
        public string AcqEnvNameOrder { get { return _sortData.AcqEnvNameOrder; }  }
        public string IcpRfPowerOrder { get { return _sortData.IcpRfPowerOrder; }  }
        public string AcqEnvName { get { return _sortData.AcqEnvName; } }
        public string GasName { get { return _sortData.GasName; } }
        public float[] GasFlowsData { get { return _sortData.GasFlowsData; } }
        public bool MixedGasesEnabled { get { return _sortData.MixedGasesEnabled; } }
        public float[] BasicGasFlowsIfMixed { get { return _sortData.BasicGasFlowsIfMixed; } }
        public string BasicGasNamesIfMixed { get { return _sortData.BasicGasNamesIfMixed; } }
        public ModeType Mode { get { return _sortData.Mode; } }
        public int OriginalOrder { get { return _sortData.OriginalOrder; } }
        public bool IsAnalyteColumn { get { return _sortData != null; } }
        public bool IsInternalStandard { get; set; }
        public bool QcFailed { get; set; }
        public List<int>SampleIndexFailedQc { get; set; }
        public double CurrentBlankIntensity { get; set; }
        public double CurrentBlankSd { get; set; }
    }
}
