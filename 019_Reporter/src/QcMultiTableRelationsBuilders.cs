/*
 * Builds the data tables behind the QC and concentration reporter grids. QcPairSample is a base
 * for QC tables whose subclasses supply the sample id text and the failure flags to test. It adds
 * a fixed set of sample columns ahead of the analyte columns, and for each sample it prepends
 * those values to the analyte data so each row lines up with its columns.
 * ConcentrationsTableRelationsBuilder fills sample rows with concentrations, using percent
 * recovery for internal standards, and attaches an RSD child table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public abstract class QcPairSample : QcMultiTableRelationsBuilder, ICategoryChildTable
    {
        /// <summary>
        /// Running row number for the table-row-index column. It starts at 1 and nothing here
        /// resets it, so the numbering continues across every table this instance builds.
        /// </summary>
        private int _rowCount;

        protected QcPairSample(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            _rowCount = 1;
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>
            {
                new QcSpikePercentDifferenceTableBuilder(dataSource, this)
                {
                    Enabled = false
                }
            };
        }

        protected abstract string SampleId(Sample sample);
        protected abstract QcFailureType FailureType();

        protected override string DataRelationColumnName
        {
            get { return QcTableDefinitions.ParentColumn; }
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            AddNonProtocolAnalyteData(table);
            AddAnalyteColumns(table, header);
        }

        /// <summary>
        /// This column order is the contract for AddRowData, which prepends the values in reverse
        /// of this order; adding or moving a column means changing both.
        /// </summary>
        private void AddNonProtocolAnalyteData(DataTable table)
        {
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn, null));
            table.Columns.Add(new ReporterDataColumn(
                CommonTableDefinitions.RowIndexNumberColumnName, null)
                              {
                                  DataType = typeof(int)
                              });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName, null));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId, null));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName, null));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime, null));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy, null));
            // The reviewed-by column's name depends on whether QC sign-off is enabled; AddRowData
            // makes the same choice for its value.
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy, null));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus, null));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.TableRowIndexColumnName, null)
                              {
                                  DataType = typeof(int)
                              });
            table.Columns.Add(
                new ReporterDataColumn(QcTableDefinitions.QcTypeColumnName, null));
            table.Columns.Add(
                new ReporterDataColumn(QcPairSampleTableDefinitions.QcPercentDifferenceColumn, null));
        }

        /// <summary>
        /// Always reports success, whatever the base call did.
        /// </summary>
        public override bool NewTable(Header header)
        {
            base.NewTable(header);
            return true;
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Each row gets a new Guid, set on the static PercentDifferenceId and also stored in
            // this row's percent-difference column, so that field holds the id of the row being
            // built.
            QcSpikePercentDifferenceTableBuilder.PercentDifferenceId = Guid.NewGuid();
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            // Each Insert at position 0 pushes the earlier values right, so the final order is the
            // reverse of these calls: parent id, sample row index, QC status, sample id, sample
            // type, acquisition time, signed by, reviewed by, approval status, table row number,
            // QC type, percent-difference id, then the analyte values.
            row.Insert(0, QcSpikePercentDifferenceTableBuilder.PercentDifferenceId);
            row.Insert(0, sample.QcData.QcType);
            row.Insert(0, _rowCount++);
            row.Insert(0, sample.ApprovalStatus);
            row.Insert(0, ESSettings.IsQCSignoffEnabled ? sample.QCReviewedBy : sample.ReviewedBy);
            row.Insert(0, sample.SignedBy);
            row.Insert(0, sample.AcquisitionTime);
            row.Insert(0, sample.SampleType);
            row.Insert(0, SampleId(sample));
            row.Insert(0, SpecificQcTypeFailure(sample));
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, QcPairSampleTableDefinitions.ParentColumnId);

            UpdateAnalyteQcStatus(sample, QcPairSampleTableDefinitions.AnalyteDataColumn);
        }
        /// <summary>
        /// A sample is reported failed only when every flag in FailureType() is set in its failure
        /// mask. For example, if FailureType() were flags A and B, a mask holding only A would give
        /// passed.
        /// </summary>
        protected virtual string SpecificQcTypeFailure(Sample sample)
        {
            return ((sample.QcData.QcFailureType & FailureType()) == FailureType()) ? Strings.QcStatusFailed : Strings.QcStatusPassed;
        }

        /// <summary>
        /// This and HasRowFailedQc apply the same all-flags test to analyte j's failure mask, so
        /// they always agree.
        /// </summary>
        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & FailureType()) == FailureType() ;
        }

        protected override bool HasRowFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & FailureType()) == FailureType();
        }

        /// <summary>
        /// The header text is rounded by RoundToPointFiveFormatter; internal standards also get a
        /// space and the internal-standard symbol between the unit separators.
        /// </summary>
        protected override string Caption(HeaderData headerData)
        {
            return headerData.ToString(new RoundToPointFiveFormatter()) + 
                (headerData.IsInternalStandard ? " " + CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight : "");
        }

        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            return latestHeader.ConcentrationHeaderEquals(header);
        }
    }

    public class ConcentrationsTableRelationsBuilder : SampleTableRelationsBuilder
    {
        public ConcentrationsTableRelationsBuilder(SampleReporterDataSource dataSource) : base(dataSource)
        {
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>
            {
                new ConcentrationRsdTableBuilder(dataSource, this),
            };
        }

        protected override string GetUnit(HeaderData headerData)
        {
            // Internal standards show no unit because their values are percent recovery, not
            // concentrations.
            return !headerData.IsInternalStandard ? headerData.SampleUnit : string.Empty;
        }

        /// <summary>
        /// Gives one value per analyte in Concentrations order. IsAnalyteInternalStandard and
        /// ConcentrationsISPercentRecovery need at least as many entries, or the indexing throws.
        /// </summary>
        protected override List<double> ListRowData(Sample sample)
        {
            var list = new List<double>();
            for (int i = 0; i < sample.Concentrations.Count; i++)
            {
                if (!sample.IsAnalyteInternalStandard[i])
                {
                    list.Add(sample.Concentrations[i]);
                }
                else
                {
                    list.Add(sample.ConcentrationsISPercentRecovery[i]);
                }
            }
            return list;
        }

        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            return latestHeader.ConcentrationHeaderEquals(header);
        }

        protected override void AddAnalyteColumns(DataTable table, Header header)
        {
            foreach (HeaderData singleHeader in header.HeaderData)
            {
                // GenerateUniqueCaption keeps column names distinct, since a DataTable rejects
                // duplicate column names; each column is typed double to hold ListRowData's
                // values.
                table.Columns.Add(new ReporterDataColumn(TableRelationsBuilderWithHeader.GenerateUniqueCaption(table, Caption(singleHeader)), singleHeader)
                {
                    DataType = typeof(double),
                    IsInternalStandard = singleHeader.IsInternalStandard
                });
            }
        }
    }
}
