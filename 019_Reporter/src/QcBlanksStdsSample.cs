/*
 * Builds the QC table for blanks, standards and QC samples, and owns six child builders for
 * percent recovery, concentration RSD, concentration SD, slope, intercept and correlation
 * coefficient, all created disabled. Each sample becomes one row: a fixed block of 17 metadata
 * columns followed by one value per analyte, whose source list depends on the QC type. A sample
 * whose failure is calibration-only gets a placeholder row of NaN values marked failed. Rows are
 * numbered by a running counter, and every column caption gets a unique suffix. Removing the first
 * row follows the base path that trims child tables for QC samples and standards, and removes the
 * row directly for other types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public class QcBlanksStdsSample : QcMultiTableRelationsBuilder, ICategoryChildTable
    {
        /// <summary>
        /// Running row number written to the table-row-index column. It starts at 1 and is
        /// post-incremented by both row methods, so rows get 1, 2, 3 and so on.
        /// </summary>
        private int _rowCount;
        /// <summary>
        /// Separator between a caption's visible text and the unit-and-counter suffix added by
        /// GenerateUniqueCaptionWithIntensityUnits.
        /// </summary>
        public static readonly string SplitString = "|||";
        /// <summary>
        /// Grows by one for each caption, so two analytes with the same text and unit still get
        /// distinct column names, which a DataTable requires.
        /// </summary>
        private int _headerUniqueCounter;

        public QcBlanksStdsSample(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            _rowCount = 1;
            // Replaces the empty list set by the base constructor. Because each child is disabled,
            // AddRow and RemoveFirstRow skip it until it is enabled elsewhere.
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>
                {
                    new QcSamplePercentRecoveryTableBuilder(dataSource, this){Enabled = false},
                    new QcSampleConcentrationRsdTableBuilder(dataSource, this){Enabled = false},
                    new QcConcentrationSdTableBuilder(dataSource, this){Enabled = false},
                    new QcCalibrationSlope(dataSource, this){Enabled = false},
                    new QcCalibrationIntercept(dataSource, this){Enabled = false},
                    new QcCalibrationCorrelationCoefficient(dataSource, this){Enabled = false}
                };
        }

        /// <summary>
        /// These 17 fixed columns must stay in the order that AddRow and AddCalibrationRow build by
        /// inserting at position 0. Analyte columns follow them.
        /// </summary>
        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
            // AddRow chooses the reviewer value by the same setting, so the header and the data
            // agree.
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.TableRowIndexColumnName) { DataType = typeof(int) });
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(RsdTableBuilder.Rsd));
            table.Columns.Add(new ReporterDataColumn(QcStdsTableDefinitions.QcStdPercentRecoveryColumn));
            table.Columns.Add(new ReporterDataColumn(QcConcentrationSdTableBuilder.QcSampleParentColumnForConcentrationSd));
            table.Columns.Add(new ReporterDataColumn(QcCalibrationTableDefinitions.SlopeColumnName));
            table.Columns.Add(new ReporterDataColumn(QcCalibrationTableDefinitions.InterceptColumnName));
            table.Columns.Add(new ReporterDataColumn(QcCalibrationTableDefinitions.CorrelationCoefficientColumnName));
            AddAnalyteColumns(table, header);
        }

        /// <summary>
        /// QcType is stored as text in the row, so it is parsed back by name; Enum.Parse throws if
        /// the text is not a QcType name. Blanks and any other type drop only their failed-QC index
        /// entry and the parent row, leaving child tables untouched.
        /// </summary>
        protected override void RemoveFirstRow(DataTable currentTable, int rowIndexNumberRemoved)
        {
            var qcType = (QcType)Enum.Parse(typeof(QcType), (string)currentTable.Rows[0].ItemArray[QcTableDefinitions.QcTypeColumn]);
            if (qcType == QcType.QcSample || qcType == QcType.Standard)
            {
                base.RemoveFirstRow(currentTable, rowIndexNumberRemoved);
                return;
            }

            RemoveFailedQcIndexEntry(rowIndexNumberRemoved);
            currentTable.Rows.RemoveAt(0);
        }

        /// <summary>
        /// Either kind of row is followed by the same per-analyte QC status update.
        /// </summary>
        protected override void AddRowData(List<object> row, Sample sample)
        {
            if (QcData.IsQcFailureCalibrationOnly(sample.QcData.QcFailureType))
            {
                AddCalibrationRow(ref row, sample);
            }
            else
            {
                AddRow(ref row, sample);
            }

            UpdateAnalyteQcStatus(sample, QcBlankStdSampleTableDefinitions.AnalyteDataColumn);
        }

        /// <summary>
        /// Values are appended first, then 17 fixed fields are inserted at index 0 in reverse. The
        /// last insert, the parent id, ends up in column 0, and the sample row index ends up in
        /// column 1, matching AddColumns.
        /// </summary>
        protected void AddRow(ref List<object> row, Sample sample)
        {
            // Cast<object> boxes each double so that it fits the object row.
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            row.Insert(0, QcCalibrationCorrelationCoefficient.CorrelationCoefficientId);
            row.Insert(0, QcCalibrationIntercept.InterceptId);
            row.Insert(0, QcCalibrationSlope.SlopeId);
            row.Insert(0, QcConcentrationSdTableBuilder.ConcentrationSdId);
            row.Insert(0, QcPercentRecoveryTableBuilder.PercentRecoveryId);
            row.Insert(0, RsdTableBuilder.RsdId);
            row.Insert(0, sample.QcData.QcType);
            row.Insert(0, _rowCount++);
            row.Insert(0, sample.ApprovalStatus);
            row.Insert(0, ESSettings.IsQCSignoffEnabled ? sample.QCReviewedBy : sample.ReviewedBy);
            row.Insert(0, sample.SignedBy);
            row.Insert(0, sample.AcquisitionTime);
            row.Insert(0, sample.SampleType);
            // Blanks get an SD suffix and standards an RSD suffix, as FormatSampleId below shows.
            row.Insert(0, FormatSampleId(sample.SampleId, sample.QcData.QcType));
            row.Insert(0, SpecificQcTypeFailure(sample));
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, QcBlankStdSampleTableDefinitions.ParentColumnId);
        }

        /// <summary>
        /// Has the same layout as AddRow, but writes one NaN per concentration as the analyte
        /// values, blanks the three sign-off fields, shows the calibration-curve text in place of
        /// the sample id and sets the status to failed.
        /// </summary>
        public void AddCalibrationRow(ref List<object> row, Sample sample)
        {
            row.AddRange(sample.Concentrations.Select(d => double.NaN).ToList().Cast<object>().ToList());
            row.Insert(0, QcCalibrationCorrelationCoefficient.CorrelationCoefficientId);
            row.Insert(0, QcCalibrationIntercept.InterceptId);
            row.Insert(0, QcCalibrationSlope.SlopeId);
            row.Insert(0, QcConcentrationSdTableBuilder.ConcentrationSdId);
            row.Insert(0, QcPercentRecoveryTableBuilder.PercentRecoveryId);
            row.Insert(0, RsdTableBuilder.RsdId);
            row.Insert(0, sample.QcData.QcType);
            row.Insert(0, _rowCount++);
            row.Insert(0, ""); //approval status
            row.Insert(0, ""); //reviewed by
            row.Insert(0, ""); //signed by
            row.Insert(0, sample.AcquisitionTime);
            row.Insert(0, sample.SampleType);
            row.Insert(0, Strings.CalibrationCurve);
            row.Insert(0, Strings.QcStatusFailed);
            // Uses the sample's own index, as AddRow does, since this row stands in place of the
            // sample's row.
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, QcBlankStdSampleTableDefinitions.ParentColumnId);
        }

        /// <summary>
        /// Only these three flags make the row status Failed; flags such as Slope or Dilution leave
        /// it Passed. Each test checks a single bit, so combined flag values still match.
        /// </summary>
        private static string SpecificQcTypeFailure(Sample sample)
        {
            if ((sample.QcData.QcFailureType & QcFailureType.SampleConcentration) == QcFailureType.SampleConcentration ||
                (sample.QcData.QcFailureType & QcFailureType.BlankSd) == QcFailureType.BlankSd ||
                (sample.QcData.QcFailureType & QcFailureType.StandardRsd) == QcFailureType.StandardRsd)
            {
                return Strings.QcStatusFailed;
            }
            
            return Strings.QcStatusPassed;
        }

        /// <summary>
        /// The per-analyte test over nine flags, where j indexes AnalyteFailedQc. It adds the six
        /// measures covered by the child tables to the three row-level flags.
        /// </summary>
        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.BlankSd) == QcFailureType.BlankSd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.StandardRsd) == QcFailureType.StandardRsd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentration) == QcFailureType.SampleConcentration ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentrationRsd) == QcFailureType.SampleConcentrationRsd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.SampleIntStdPercentRecovery) == QcFailureType.SampleIntStdPercentRecovery ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentrationSd) == QcFailureType.SampleConcentrationSd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.Slope) == QcFailureType.Slope ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.Intercept) == QcFailureType.Intercept ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient;
        }

        /// <summary>
        /// Narrower than HasFailedQc because it checks only the three row-level flags, so an
        /// analyte that failed on slope alone counts as failed there but not here.
        /// </summary>
        protected override bool HasRowFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.BlankSd) == QcFailureType.BlankSd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.StandardRsd) == QcFailureType.StandardRsd ||
                   (sample.AnalyteFailedQc[j] & QcFailureType.SampleConcentration) == QcFailureType.SampleConcentration;
        }

        /// <summary>
        /// Blank returns blank intensity SDs, Standard returns net intensity RSDs, and every other
        /// type, including QcSample, returns concentrations.
        /// </summary>
        protected override List<double> ListRowData(Sample sample)
        {
            switch (sample.QcData.QcType)
            {
                case QcType.Blank:
                    return sample.BlankIntensitySDs;
                case QcType.Standard:
                    return sample.NetIntensitiesRSDs;
                case QcType.QcSample:
                    return sample.Concentrations;
                default:
                    return sample.Concentrations;
            }
        }

        /// <summary>
        /// The caption is the header text formatted by RoundToPointFiveFormatter, an
        /// internal-standard marker in unit separators when needed, and then the unique suffix. For
        /// example, with unit "U" and a counter of 3, the caption ends in "|||U3".
        /// </summary>
        protected override string Caption(HeaderData headerData)
        {
            return headerData.ToString(new RoundToPointFiveFormatter()) + (headerData.IsInternalStandard ? " " + CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight : "") + GenerateUniqueCaptionWithIntensityUnits(headerData);
        }
        
        private string GenerateUniqueCaptionWithIntensityUnits(HeaderData headerData)
        {
            return SplitString + GetIntensityUnits(headerData) + _headerUniqueCounter++;
        }

        private static string GetIntensityUnits(HeaderData headerData)
        {
            return headerData.MeasurementUnit;
        }

        /// <summary>
        /// Both the concentration and intensity parts must match, since rows mix concentration
        /// values with intensity-derived SDs and RSDs.
        /// </summary>
        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            return latestHeader.ConcentrationHeaderEquals(header) && latestHeader.IntensityHeaderEquals(header);
        }

        protected override string DataRelationColumnName { get { return QcTableDefinitions.ParentColumn; } }

        /// <summary>
        /// Matches QcCategory.TableName, the runtime type's full name, so the relation finds the
        /// category table.
        /// </summary>
        protected override string ParentTableName { get { return typeof(QcBlanksStdsSampleCategory).ToString(); } }

        /// <summary>
        /// For example, a blank with id "S1" becomes "S1 (" + Strings.Sd + ")", while QC samples
        /// keep their id unchanged.
        /// </summary>
        private static string FormatSampleId(string id, QcType sampleType)
        {
            switch (sampleType)
            {
                case QcType.Blank:
                    return string.Format("{0} ({1})", id, Strings.Sd);
                case QcType.Standard:
                    return string.Format("{0} ({1})", id, Strings.Rsd);
                default:
                    return id;
            }
        }
    }
}
