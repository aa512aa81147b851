/*
 * Builds report tables from samples and adds them to a shared data source. Each TableBuilder
 * subclass defines the columns for a header in NewTable and the values for one sample row in
 * AddRow; AddRow always writes into the table named by the most recent NewTable call, so NewTable
 * must come first. Header holds an ordered list of HeaderData columns, and two comparers decide
 * whether two headers match on mass, analyte name, mode, internal-standard flag and either the
 * measurement unit or the sample unit. The intensities builder uses raw intensities and the
 * intensity comparison, and it attaches a child RSD builder that reads raw intensity RSDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonControls;

namespace Reporter
{
    public abstract class TableBuilder
    {
        #region Properties
        protected SampleReporterDataSource DataSource { get; set; }

        protected string CurrentTableId { get; set; }

        protected int TableCount { get; set; }

        public abstract string TableName { get; }
        #endregion

        #region Constructors
        protected TableBuilder(SampleReporterDataSource dataSource)
        {
            DataSource = dataSource;
            TableCount = 0;
        }
        #endregion

        #region Methods
        protected abstract void AddColumns(DataTable table, Header header);

        public virtual bool NewTable(Header header)
        {
            ++TableCount;
            // The table id is just TableName, so each call reuses the same name; TableCount goes
            // up but is not part of the id.
            CurrentTableId = TableName;
            var table = new DataTable(CurrentTableId);
            // Subclasses fill in the columns before the table is added, so the column layout is
            // fixed before any row arrives.
            AddColumns(table, header);
            DataSource.Tables.Add(table);
            return true;
        }

        protected abstract void AddRowData(List<object> row, Sample sample);

        // list of values in form to be added as defined in method
        public virtual void AddRow(Sample sample)
        {
            // Until NewTable has set an id, or if TableName is empty, the sample is silently
            // skipped.
            if (string.IsNullOrEmpty(CurrentTableId))
                return;

            var row = new List<object>();
            AddRowData(row, sample);
            // Values go in by position, so AddRowData must add them in the same order and count as
            // the columns AddColumns created.
            DataSource.Tables[CurrentTableId].Rows.Add(row.ToArray());
        }
        #endregion
    }

    public class Header
    {
        #region Properties
        public List<HeaderData> HeaderData { get; set; }

        public QcData QcData { get; set; }
        #endregion

        #region Constructors
        public Header(QcData qcData)
        {
            HeaderData = new List<HeaderData>();
            QcData = qcData;
        }
        #endregion

        #region Methods
        public bool IntensityHeaderEquals(Header other)
        {
            // A null other counts as a match, so comparing against a missing header reports the
            // headers as equal.
            if (other == null)
                return true;
            if (ReferenceEquals(this, other))
                return true;
            // SequenceEqual is order-sensitive: both lists need the same length, and each pair at
            // the same index must match under the intensity comparer.
            return other.HeaderData.SequenceEqual(HeaderData, new IntensityHeaderDataComparer());
        }

        public bool ConcentrationHeaderEquals(Header other)
        {
            if (other == null)
                return true;
            if (ReferenceEquals(this, other))
                return true;
            // Same check as IntensityHeaderEquals, except that items must agree on SampleUnit
            // rather than MeasurementUnit.
            return other.HeaderData.SequenceEqual(HeaderData, new ConcentrationHeaderDataComparer());
        }
        #endregion
    }

    public class HeaderData : SortData
    {
        #region Properties
        private readonly string _measurementUnit;
        private readonly string _sampleUnit;
        public bool IsInternalStandard { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor: passes every sort field to the base and copies both units and the
        /// internal-standard flag.
        /// </summary>
        public HeaderData(HeaderData headerData)
            : base(headerData.Mass, headerData.AnalyteName, headerData.AcqEnvNameOrder, headerData.IcpRfPowerOrder,
                headerData.AcqEnvName, headerData.GasName, headerData.GasFlowsData, headerData.GasDataIfMixed,
                headerData.Mode, headerData.OriginalOrder)
        {
            _measurementUnit = headerData.MeasurementUnit;
            _sampleUnit = headerData.SampleUnit;
            IsInternalStandard = headerData.IsInternalStandard;
        }

        /// <summary>
        /// IsInternalStandard is not set here, so it starts false and must be set afterwards if
        /// needed.
        /// </summary>
        public HeaderData(double mass, string analyteName, string measurementUnit, string sampleUnit,
            string acqEnvNameOrder, string icpRfPowerOrder, string acqEnvName, string gasName, float[] gasFlowsData,
            Dictionary<string, float> gasDataIfMixed, ModeType mode, int originalOrder)
            : base(
                mass, analyteName, acqEnvNameOrder, icpRfPowerOrder, acqEnvName, gasName, gasFlowsData,
                gasDataIfMixed, mode, originalOrder)
        {
            _measurementUnit = measurementUnit;
            _sampleUnit = sampleUnit;
        }

        /// <summary>
        /// Convenience overload for columns without mixed-gas data; it passes null for
        /// gasDataIfMixed.
        /// </summary>
        public HeaderData(double mass, string analyteName, string measurementUnit, string sampleUnit,
            string acqEnvNameOrder,
            string icpRfPowerOrder, string acqEnvName, string gasName, float[] gasFlowsData, ModeType mode,
            int originalOrder)
            : this(
                mass, analyteName, measurementUnit, sampleUnit, acqEnvNameOrder, icpRfPowerOrder, acqEnvName, gasName,
                gasFlowsData, null, mode, originalOrder)
        {
        }
        #endregion

        #region Properties
        public string MeasurementUnit
        {
            get { return _measurementUnit; }
        }

        public string SampleUnit
        {
            get { return _sampleUnit; }
        }
        #endregion
    }

    public class IntensityHeaderDataComparer : HeaderDataComparer
    {
        #region Methods
        protected override bool DataEquals(HeaderData x, HeaderData y)
        {
            // Only the measurement unit is checked here; the shared fields are compared in the
            // base Equals.
            return Equals(y.MeasurementUnit, x.MeasurementUnit);
        }

        protected override int GetHashCode(int hashCode, HeaderData obj)
        {
            // Folds the unit into the running hash with the same multiply-by-397-and-XOR step the
            // base uses, with a null unit adding 0.
            return (hashCode*397) ^ (obj.MeasurementUnit != null ? obj.MeasurementUnit.GetHashCode() : 0);
        }
        #endregion
    }

    public class ConcentrationHeaderDataComparer : HeaderDataComparer
    {
        #region Methods
        protected override bool DataEquals(HeaderData x, HeaderData y)
        {
            // Only the sample unit is checked here; the shared fields are compared in the base
            // Equals.
            return Equals(y.SampleUnit, x.SampleUnit);
        }

        protected override int GetHashCode(int hashCode, HeaderData obj)
        {
            return (hashCode*397) ^ (obj.SampleUnit != null ? obj.SampleUnit.GetHashCode() : 0);
        }
        #endregion
    }

    public abstract class HeaderDataComparer : IEqualityComparer<HeaderData>
    {
        #region Methods
        protected abstract bool DataEquals(HeaderData x, HeaderData y);
        protected abstract int GetHashCode(int hashcode, HeaderData obj);

        public bool Equals(HeaderData x, HeaderData y)
        {
            // A null on either side returns false, even when both are null.
            if (x == null)
                return false;
            if (y == null)
                return false;
            if (ReferenceEquals(x, y))
                return true;
            // The shared fields are compared first, and the unit-specific DataEquals only runs if
            // they all match.
            return y.Mode.Equals(x.Mode) && y.Mass.Equals(x.Mass) && Equals(y.AnalyteName, x.AnalyteName) &&
                   Equals(y.IsInternalStandard, x.IsInternalStandard) && DataEquals(x, y);
        }

        public int GetHashCode(HeaderData obj)
        {
            // The hash uses mass, analyte name and the subclass unit but not Mode or
            // IsInternalStandard. This still fits Equals, because items that are equal always
            // agree on every hashed field.
            int hashCode = obj.Mass.GetHashCode();
            hashCode = (hashCode*397) ^ (obj.AnalyteName != null ? obj.AnalyteName.GetHashCode() : 0);
            hashCode = GetHashCode(hashCode, obj);
            return hashCode;
        }
        #endregion
    }

    public class IntensitiesTableRelationsBuilder : SampleTableRelationsBuilder
    {
        #region Constructors
        public IntensitiesTableRelationsBuilder(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            // Each intensities table gets an RSD child builder that holds this builder as its
            // parent.
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader> {new IntensityRsdTableBuilder(dataSource, this)};
        }
        #endregion

        #region Methods
        protected override string GetUnit(HeaderData headerData)
        {
            return headerData.MeasurementUnit;
        }

        protected override List<double> ListRowData(Sample sample)
        {
            // Row values come straight from the sample's raw intensity list.
            return sample.RawIntensities;
        }

        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            // Headers match when they agree on the shared fields and on each column's measurement
            // unit.
            return latestHeader.IntensityHeaderEquals(header);
        }
        #endregion
    }

    public class IntensityRsdTableBuilder : RsdTableBuilder
    {
        #region Constructors
        public IntensityRsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }
        #endregion

        #region Methods
        protected override List<double> ListRowData(Sample sample)
        {
            // The child table's rows use the RSD of the raw intensities.
            return sample.RawIntensitiesRSDs;
        }
        #endregion
    }
}
