/*
 * Builds the calibration-curve row of a sample table and keeps each sample's calibration details
 * per analyte column. AddRow appends a row labelled as a calibration curve, with NaN in every
 * analyte cell. UpdateCalibrationCurveData builds one AnalyteCalibrationInfo per analyte column,
 * keyed by column caption. It stores that dictionary under the sample's row index and, on request,
 * under the next index as well.
 */
using Strings = Reporter.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
	public class SampleCalibrationRow
	{
		private readonly SampleReporterDataSource _dataSource;

		/// <summary>
		/// Maps a sample row index to that sample's calibration info, keyed by caption; a later
		/// update for the same index replaces the entry.
		/// </summary>
		private readonly Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>> _sampleIndexToSampleAnalytesCalibrations = new Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>>();

		/// <summary>
		/// Dictionary from the most recent UpdateCalibrationCurveData call; empty until the first
		/// call.
		/// </summary>
		public Dictionary<string, AnalyteCalibrationInfo> LastSampleCalibrationInfo { get; private set; } = new Dictionary<string, AnalyteCalibrationInfo>();

		public Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>> SampleIndexToSampleAnalytesCalibrations => _sampleIndexToSampleAnalytesCalibrations;

		public SampleCalibrationRow(SampleReporterDataSource dataSource)
		{
			_dataSource = dataSource;
		}

		public void AddRow(string currentTableId, Sample sample, string measurementUnit)
		{
			var list = new List<object>();
			list.AddRange(ListRowData(sample).Cast<object>().ToList());
			// The inserts at index 0 build the leading cells in reverse. The final order is table
			// ID, a new Guid, SampleRowIndex plus one, the calibration-curve label, sample type,
			// three blanks, acquisition time, two blanks, then failed or empty status.
			list.Insert(0, QcData.QcCalibrationFailed(sample.QcData.QcFailureType) ? Strings.QcStatusFailed : "");
			list.Insert(0, "");
			list.Insert(0, "");
			list.Insert(0, sample.AcquisitionTime);
			list.Insert(0, "");
			list.Insert(0, "");
			list.Insert(0, "");
			list.Insert(0, sample.SampleType);
			list.Insert(0, Strings.CalibrationCurve);
			list.Insert(0, sample.SampleRowIndex+1);
			list.Insert(0, Guid.NewGuid());
			list.Insert(0, SampleReporterDataSource.TableId);
			_dataSource.Tables[currentTableId].Rows.Add(list.ToArray());
		}

		public void UpdateCalibrationCurveData(string currentTableId, Sample sample, string measurementUnit, bool calibRowWasInserted, bool currentSampleInsertsCalibRow)
		{
			var calibrationInfoDictionary = new Dictionary<string, AnalyteCalibrationInfo>();
			// One analyte column per slope, starting at AnalyteDataColumn; with 10 and three
			// slopes, columns 10 to 12 are visited. Slope, Intercept and the point collections are
			// indexed by column, while IsAnalyteInternalStandard and CorrelationCoefficient use
			// the zero-based offset.
			var maxDataColumn = SampleTableDefinitions.AnalyteDataColumn + sample.Slope.Count;
			for (var dataColumn= SampleTableDefinitions.AnalyteDataColumn; dataColumn < maxDataColumn; dataColumn++)
			{
				// Runs first so that, for a blank sample, the BEC and detection limit below use
				// this blank's own intensity and SD.
				UpdateCurrentBlankData(sample, currentTableId, dataColumn);
				AnalyteCalibrationInfo calibrationInfo;
				if (!sample.IsAnalyteInternalStandard[dataColumn - SampleTableDefinitions.AnalyteDataColumn])
				{
					calibrationInfo = new AnalyteCalibrationInfo
					{
						DataPoints = sample.CalibrationPoints[dataColumn],
						CalibrationMaxIntensity = FindMaxIntensity(sample.CalibrationPoints[dataColumn]),
						AdjustedDataPoints = sample.CalibrationAdjustedPoints[dataColumn],
						LinePoints = sample.CalibrationLinePoints[dataColumn],
						LinePointsMaxConcentration = FindMaxConc(sample.CalibrationLinePoints[dataColumn]),
						LinePointsMaxIntensity = FindMaxIntensity(sample.CalibrationLinePoints[dataColumn]),
						Intercept = sample.Intercept[dataColumn],
						Slope = sample.Slope[dataColumn],
						BlankIntensity = sample.BlankIntensities[dataColumn],
						AnalyteName = sample.CalibrationAnalyteName[dataColumn],
						ConcentrationUnits = sample.CalibrationUnits[dataColumn],
						MeasurementUnits = measurementUnit,
						CorrelationCoeffcient = sample.CorrelationCoefficient[dataColumn-SampleTableDefinitions.AnalyteDataColumn],
						BackgroundEquivalentConcentration = CalculateBec(_dataSource.Tables[currentTableId], dataColumn, sample.Slope[dataColumn]),
						DetectionLimit = CalculateDetectionLimit(_dataSource.Tables[currentTableId], dataColumn, sample.Slope[dataColumn]),
						IsInternalStd = false,
						IsMethodCalibTypeStdAddition = sample.IsMethodCalibTypeStdAddition,
						IsMethodContainingInternalStandard = sample.IsMethodContainingInternalStandard,

					};
					// Only the unspiked sample of a standard-addition method, after a calibration
					// row was inserted, has its first adjusted concentration replaced.
					StdAdditionConcAdjustment(calibRowWasInserted, sample, calibrationInfo);
				}
				else
				{
					calibrationInfo = new AnalyteCalibrationInfo {IsInternalStd = true};
				}

				var columnCaption = _dataSource.Tables[currentTableId].Columns[dataColumn].Caption;
				// Add throws if two analyte columns share a caption.
				calibrationInfoDictionary.Add(columnCaption, calibrationInfo);
			}
			UpdateSampleAnaltyeCalibDictionary(sample.SampleRowIndex, calibrationInfoDictionary);
			if (currentSampleInsertsCalibRow)
			{
				// Both indices hold the same dictionary instance, so a change made through one
				// index shows through the other.
				UpdateSampleAnaltyeCalibDictionary(sample.SampleRowIndex+1, calibrationInfoDictionary);
			}
			LastSampleCalibrationInfo = calibrationInfoDictionary;			
		}

		private void UpdateSampleAnaltyeCalibDictionary(int sampleRowIndex, Dictionary<string, AnalyteCalibrationInfo> columnCalibrationInfo)
		{
			if (_sampleIndexToSampleAnalytesCalibrations.ContainsKey(sampleRowIndex))
			{
				_sampleIndexToSampleAnalytesCalibrations.Remove(sampleRowIndex);
			}
			_sampleIndexToSampleAnalytesCalibrations.Add(sampleRowIndex, columnCalibrationInfo);
		}

		private static void StdAdditionConcAdjustment(bool calibRowWasInserted, Sample sample, AnalyteCalibrationInfo calibrationInfo)
		{
			if (!calibRowWasInserted) return;
			if (!sample.IsMethodCalibTypeStdAddition || !sample.IsStdAdditionUnspikedSample) return;
			StdAdditionReplaceFirstConcWithInterceptConc(calibrationInfo);
		}

		private static void StdAdditionReplaceFirstConcWithInterceptConc(AnalyteCalibrationInfo calibrationInfo)
		{
			if (calibrationInfo.AdjustedDataPoints.Count < 1 || calibrationInfo.LinePoints.Count < 1) return;
			// Takes the absolute value of the first line point's concentration; for example, -2.5
			// becomes 2.5.
			calibrationInfo.AdjustedDataPoints[0].Concentration = Math.Abs(calibrationInfo.LinePoints[0].Concentration);
		}

		private void UpdateCurrentBlankData(Sample sample, string currentTableId, int columnIndex)
		{
			if (!sample.IsBlank) return;
			var dataTable = _dataSource.Tables[currentTableId];
			var column = (ReporterDataColumn)dataTable.Columns[columnIndex];
			var analyteColumn = columnIndex - SampleTableDefinitions.AnalyteDataColumn;
			column.CurrentBlankIntensity = sample.NetIntensities[analyteColumn];
			column.CurrentBlankSd = sample.NetIntensitySDs[analyteColumn];
		}

		public static double FindMaxIntensity(IEnumerable<CalibrationDataPoint> calibrationPoints)
		{
			// Starts at zero, so an empty or all-negative set returns 0.
			double maxIntensity = 0;
			foreach (var calPoint in calibrationPoints)
			{
				if (calPoint.Intensity > maxIntensity)
				{
					maxIntensity = calPoint.Intensity;
				}
			}
			return maxIntensity;
		}

		public static double FindMaxConc(IEnumerable<CalibrationDataPoint> calibrationLinePoints)
		{
			double retValue = 0;
			foreach (var calPoint in calibrationLinePoints)
			{
				if (calPoint.Concentration > retValue)
				{
					retValue = calPoint.Concentration;
				}
			}
			return retValue;
		}

		private double CalculateDetectionLimit(DataTable dataTable, int analyteColumn, double analyteSlope)
		{
			var column = (ReporterDataColumn)dataTable.Columns[analyteColumn];
			return CalculateDetLimit(column.CurrentBlankSd, analyteSlope);
		}

		private static double CalculateDetLimit(double currentBlankSd, double analyteSlope)
		{
			if (double.IsNaN(analyteSlope)) return double.NaN;
			const int detectionLimitSdMultiplier = 3;
			// Three blank SDs divided by the slope; SD 0.2 and slope 0.5 give 1.2. A zero slope
			// with a nonzero SD gives infinity, returned as NaN.
			var retValue = (detectionLimitSdMultiplier*currentBlankSd)/analyteSlope;
			return !double.IsInfinity(retValue) ? retValue : double.NaN;
		}

		private double CalculateBec(DataTable dataTable, int analyteColumn, double analyteSlope)
		{
			var column = (ReporterDataColumn)dataTable.Columns[analyteColumn];
			return CalculateBec(column.CurrentBlankIntensity, analyteSlope);
		}

		private static double CalculateBec(double currentBlankIntensity, double analyteSlope)
		{
			if (double.IsNaN(analyteSlope)) return double.NaN;
			// Blank intensity divided by slope; 100 / 50 gives 2, and an infinite result becomes
			// NaN.
			var retValue = currentBlankIntensity/analyteSlope;
			return !double.IsInfinity(retValue) ? retValue : double.NaN;
		}

		private static List<double> ListRowData(Sample sample)
		{
			// One NaN per concentration, so the row has a cell for every analyte column but shows
			// no values.
			return sample.Concentrations.Select(d => double.NaN).ToList();
		}

		public bool CalibrationDataValid(Sample sample)
		{
			if (!sample.IsBlank)
			{
				// All returns true on an empty set, so a non-blank sample with no slopes is also
				// invalid.
				if (sample.Slope.Values.All(slope => slope.Equals(0)))
				{
					return false;
				}
			}
			if (sample.CalibrationPoints == null || sample.CalibrationAdjustedPoints == null || sample.CalibrationLinePoints == null)
			{
				return false;
			}
			return !sample.Slope.Values.All(double.IsNaN) && !sample.Intercept.Values.All(double.IsNaN);
		}

	}
}
