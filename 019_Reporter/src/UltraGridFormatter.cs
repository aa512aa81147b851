/*
 * Applies QC-failure styling to Infragistics grid cells and shortens the sample-type cell to a
 * one-letter code. FormatQcData runs for each cell: first the header colour, then the subclass's
 * analyte-cell colouring, then non-analyte cells when the row's QC status text equals
 * Strings.QcStatusFailed. Subclasses supply the column positions and the ReporterController
 * lookups that decide what failed.
 */
using System;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
	public abstract class UltraGridFormatter
	{
		public static readonly Color FailedQcBackgroundColor = Color.FromArgb(250, 128, 114);

		protected readonly Color FailedQcTextColor = Color.FromArgb(255, 0, 0);
		protected ReporterController ReporterController;

		protected UltraGridFormatter(ReporterController reporterController)
		{
			ReporterController = reporterController;
		}

		/// <summary>
		/// Runs for each cell, so a failed row's non-analyte cells are recoloured once for every
		/// cell formatted.
		/// </summary>
		public void FormatQcData(UltraGridRow row, UltraGridCell cell)
		{
			ColourHeader(cell);
			SetAnalyeCellColour(cell);
			if (SampleRowHasQcFailure(row))
			{
				ColourNonAnalyteCells(row);
			}
		}

		public void ColourHeader(UltraGridCell cell)
		{
			if (HeaderHasFailedQc(cell.Band.Key, cell.Column.Key))
			{
				cell.Column.Header.Appearance.ForeColor = FailedQcTextColor;
			}
		}

		protected abstract void ColourNonAnalyteCells(UltraGridRow row);
		protected abstract bool HeaderHasFailedQc(string tableName, string columnId);
		protected abstract void SetAnalyeCellColour(UltraGridCell cell);
		protected abstract int SampleTypeColumn { get; }
		protected abstract int QcStatusColumn { get; }

		private bool SampleRowHasQcFailure(UltraGridRow ultraGridRow)
		{
			// A value that isn't a string becomes null and counts as not failed.
			var s = ultraGridRow.Cells[QcStatusColumn].Value as string;
			return !string.IsNullOrEmpty(s) && s == Strings.QcStatusFailed;
		}

		public virtual void HideText(UltraGridRow row)
		{
			TranslateSampleTypeToSingleChar(row);
		}

		/// <summary>
		/// Text that doesn't parse to SampleDataType is left alone. A and D stay; R only gets its
		/// alpha set. Acquired becomes A, ReprocessedNew and ReprocessedOriginal become R with the
		/// alpha change, Diluted becomes D, and any other name stays.
		/// </summary>
		protected void TranslateSampleTypeToSingleChar(UltraGridRow row)
		{
			SampleDataType type;
			if (!Enum.TryParse(row.Cells[SampleTypeColumn].Value as string, out type))
			{
				return;
			}
			switch (type)
			{
				case SampleDataType.A:
				case SampleDataType.D:
					break;

				case SampleDataType.R:
					SetReprocessTextAlpha(row);
					break;

				default:
					if (IsAcquiredSample(row))
					{
						row.Cells[SampleTypeColumn].Value = typeof(SampleDataType).GetEnumName(SampleDataType.A);
					}
					else if (IsReprocessedSample(row))
					{
						SetReprocessTextAlpha(row);
						row.Cells[SampleTypeColumn].Value = typeof(SampleDataType).GetEnumName(SampleDataType.R);
					}
					else if (IsDilutedSample(row))
					{
						row.Cells[SampleTypeColumn].Value = typeof(SampleDataType).GetEnumName(SampleDataType.D);
					}
					break;
			}
		}

		/// <summary>
		/// Makes the text transparent; the RSD formatters use alpha-level text instead.
		/// </summary>
		protected virtual void SetReprocessTextAlpha(UltraGridRow row)
		{
			if (row.Cells[SampleTypeColumn].Appearance.ForegroundAlpha != Alpha.Transparent)
			{
				row.Cells[SampleTypeColumn].Appearance.ForegroundAlpha = Alpha.Transparent;
			}
		}

		private bool IsDilutedSample(UltraGridRow ultraGridRow)
		{
			return CellSampleType(ultraGridRow, SampleDataType.Diluted) ||
			       CellSampleType(ultraGridRow, SampleDataType.D);
		}

		private bool IsAcquiredSample(UltraGridRow ultraGridRow)
		{
			return CellSampleType(ultraGridRow, SampleDataType.Acquired) ||
			       CellSampleType(ultraGridRow, SampleDataType.A);
		}

		private bool IsReprocessedSample(UltraGridRow ultraGridRow)
		{
			return CellSampleType(ultraGridRow, SampleDataType.ReprocessedNew) ||
			       CellSampleType(ultraGridRow, SampleDataType.ReprocessedOriginal) ||
			       CellSampleType(ultraGridRow, SampleDataType.R);
		}

		private bool CellSampleType(UltraGridRow ultraGridRow, SampleDataType sampleType)
		{
			return !string.IsNullOrEmpty(ultraGridRow.Cells[SampleTypeColumn].Value.ToString()) &&
			       ultraGridRow.Cells[SampleTypeColumn].Value.ToString() == typeof(SampleDataType).GetEnumName(sampleType);
		}

		public virtual int QcTypeColumn { get { return 0; } }
	}
}
