/*
 * Builds an RSD table: each row holds leading sample cells followed by per-analyte values.
 * AddColumns defines the RSD column, the shared common columns and the analyte columns. AddRowData
 * fills each row by appending analyte data first, then inserting leading cells at position zero in
 * reverse order. Subclasses can override the sample-column text and the QC status cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public abstract class RsdTableBuilder : TableRelationsBuilderWithoutHeader
    {
        public static readonly string Rsd = "  RSD";
        public static readonly string RsdEmptyAcquisitionTime = "";
        public static readonly string RsdEmptySignedBy = "";
        public static readonly string RsdEmptyReviewedBy = "";
        public static readonly string RsdEmptyApprovalStatus = "";
        /// <summary>
        /// Created once when the type initializes, so every row built here carries the same id
        /// unless it is reassigned.
        /// </summary>
        public static Guid RsdId = Guid.NewGuid();

        protected RsdTableBuilder(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        protected virtual string GetSampleColumnText()
        {
            return Rsd;
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(Rsd, null));
            SampleTableRelationsBuilder.AddCommonColumns(table);
            AddAnalyteColumns(table, header);
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            AddQcStatusText(row, sample);
            // Each Insert(0) shifts earlier cells right, so the final order runs RsdId, row index,
            // sample text, type, signed, reviewed, approval, time, dataset, method, QC status,
            // then analyte data.
            row.Insert(0, sample.MethodFileName);
            row.Insert(0, sample.DatasetFileName);
            row.Insert(0, RsdEmptyAcquisitionTime);
            row.Insert(0, RsdEmptyApprovalStatus);
            row.Insert(0, RsdEmptyReviewedBy);
            row.Insert(0, RsdEmptySignedBy);
            row.Insert(0, sample.SampleType);
            row.Insert(0, GetSampleColumnText());
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, RsdId);

            UpdateAnalyteQcStatus(sample, SampleTableDefinitions.RsdAnalyteDataColumn);
        }

        protected virtual void AddQcStatusText(List<object> row, Sample sample)
        {
            row.Insert(0, sample.QcStatusText);
        }
        
        /// <summary>
        /// A failure that is calibration-only does not count, so it does not mark analyte j as
        /// failed.
        /// </summary>
        protected override bool HasFailedQc(Sample sample, int j)
        {
            return sample.AnalyteFailedQc[j] != QcFailureType.None
                   && !QcData.IsQcFailureCalibrationOnly(sample.AnalyteFailedQc[j]);
        }
        
        protected override string DataRelationColumnName
        {
            get { return Rsd; }
        }
    }
}
