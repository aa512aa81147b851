// Stand-in for the native instrument application's answer to the reporter's sign-off buttons (019):
// it handles the controller's AddReviewSignature, AddQCReviewSignature, AddApproveSignature and
// AddRejectSignature events, signs each sample of the ESignatureArgs as the user it was given (the
// instrument application takes it from its signature challenge) and hands the sample back through
// UpdateSampleData. No WPF type here, so the headless reporter verb runs it under Mono.
using System;
using System.Collections.Generic;
using System.Data;
using Reporter;

namespace ElanHost
{
    internal class ReporterSignOff
    {
        public const string Approved = "Approved";
        public const string Rejected = "Rejected";

        private readonly ReporterController _controller;

        public ReporterSignOff(ReporterController controller)
        {
            _controller = controller;
            _controller.AddReviewSignature += args => Sign(args, "review", sample => sample.ReviewedBy = User);
            _controller.AddQCReviewSignature += args => Sign(args, "QC sign-off", sample => sample.QCReviewedBy = User);
            _controller.AddApproveSignature += args => Sign(args, "approval", sample => sample.ApprovalStatus = Approved);
            _controller.AddRejectSignature += args => Sign(args, "rejection", sample =>
            {
                // Rejecting removes the review and QC signatures.
                sample.ReviewedBy = "";
                sample.QCReviewedBy = "";
                sample.ApprovalStatus = Rejected;
            });
        }

        /// <summary>The signing user, as the signature challenge returned it.</summary>
        public string User { get; set; }

        private void Sign(ESignatureArgs args, string what, Action<SampleDataModel> sign)
        {
            foreach (SampleDataModel sample in args.sampleRows)
            {
                sign(sample);
                _controller.UpdateSampleData(sample);
                Console.WriteLine("== {0} of row {1} ({2}) by {3}", what, sample.QCParentIndex, sample.SampleId, User);
            }
        }

        /// <summary>
        /// The sample of a row index as the reporter screen describes a selected row to the host
        /// (ReporterControl.GetSampleFromRow): its table, position in it and row index, with the texts
        /// of its cells. Null when no sample row has that index.
        /// </summary>
        public static SampleDataModel RowSample(ReporterController controller, int rowIndex)
        {
            foreach (DataRelation relation in controller.GridDataSource.Relations)
            {
                DataTable table = relation.ChildTable;
                for (int position = 0; position < table.Rows.Count; position++)
                {
                    DataRow row = table.Rows[position];
                    object index = row[SampleTableDefinitions.RowIndexNumberColumn];
                    if (index is int && (int)index == rowIndex)
                    {
                        return new SampleDataModel
                        {
                            SampleId = row[SampleTableDefinitions.SampleIdColumn].ToString(),
                            DatasetFileName = row[SampleTableDefinitions.DatasetFileNameColumn].ToString(),
                            MethodFileName = row[SampleTableDefinitions.MethodFileNameColumn].ToString(),
                            SignedBy = row[SampleTableDefinitions.SignedByColumn].ToString(),
                            ReviewedBy = row[SampleTableDefinitions.ReviewedByColumn].ToString(),
                            ApprovalStatus = row[SampleTableDefinitions.ApprovalStatusColumn].ToString(),
                            DataTableName = table.TableName,
                            SampleIndex = (short)position,
                            QCParentIndex = rowIndex.ToString(),
                        };
                    }
                }
            }
            return null;
        }

        /// <summary>The samples of the given row indices that exist, as the screen's selection.</summary>
        public static ESignatureArgs Selection(ReporterController controller, IEnumerable<int> rowIndices)
        {
            List<SampleDataModel> samples = new List<SampleDataModel>();
            foreach (int rowIndex in rowIndices)
            {
                SampleDataModel sample = RowSample(controller, rowIndex);
                if (sample != null)
                {
                    samples.Add(sample);
                }
            }
            return new ESignatureArgs(samples);
        }
    }
}
