/*
 * Applies a performance check's results to the current condition and mass calibration tables
 * through native file calls, and can save each table afterwards. Both paths write values under
 * text keys. Number formats every value with round-trip precision in the invariant culture, so the
 * text reads back as the same double whatever the locale.
 */
using System.Globalization;
using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.LogBook.Models
{
	public class InstrumentParameterApplier : IInstrumentParameterApplier
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadConditionFile(string conditionFile)
		{
			return Module1.LoadFile(ELANFILE_TYPE.ELANFILE_CONDITION, conditionFile);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadMassCalFile(string massCalFile)
		{
			return Module1.LoadFile(ELANFILE_TYPE.ELANFILE_MASSCAL, massCalFile);
		}

		public virtual void ApplyConditionFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile)
		{
			// Each condition's value of each mode goes into the current condition table as
			// "Name[mode]"; a mode without a value keeps the table's value.
			foreach (Condition condition in performanceCheck.Conditions)
			{
				for (int mode = 0; mode < condition.Value.Length; mode++)
				{
					if (condition.Value[mode].HasValue)
					{
						// For example, a condition "Flow" with values {1.2, null, 0.9} writes
						// "Flow[0]" and "Flow[2]" and leaves index 1 alone.
						Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_CONDITION, condition.Name + "[" + mode + "]", Number(condition.Value[mode].Value));
					}
				}
			}
			// Saving comes only after every value has been set, so the table is saved once with
			// all changes.
			if (saveToFile)
			{
				Module1.SaveFile(ELANFILE_TYPE.ELANFILE_CONDITION, null);
			}
		}

		public virtual void ApplyMassCalFromPerformanceCheck(PerformanceCheck performanceCheck, bool saveToFile)
		{
			// Each calibrated mass goes into the current mass calibration table as "mass.Field".
			foreach (MassCalibrationEntry entry in performanceCheck.MassCalibration)
			{
				// The mass is formatted once and used as the key prefix. For example, 24.5 gives
				// "24.5.MeasuredMass"; "R" writes 24.50 as "24.5" too, so a given mass always maps
				// to the same key.
				string mass = Number(entry.Mass);
				Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_MASSCAL, mass + ".MeasuredMass", Number(entry.MeasuredMass));
				Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_MASSCAL, mass + ".MeasuredPeakWidth", Number(entry.MeasuredPeakWidth));
				Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_MASSCAL, mass + ".MassCalDacValue", Number(entry.MassCalDacValue));
				Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_MASSCAL, mass + ".ResolutionDacValue", Number(entry.ResolutionDacValue));
				// CustomResolution is written only when present. Otherwise the table keeps its
				// existing value for that mass.
				if (entry.CustomResolution.HasValue)
				{
					Module1.SetFileValue(ELANFILE_TYPE.ELANFILE_MASSCAL, mass + ".CustomResolution", Number(entry.CustomResolution.Value));
				}
			}
			if (saveToFile)
			{
				Module1.SaveFile(ELANFILE_TYPE.ELANFILE_MASSCAL, null);
			}
		}

		private static string Number(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}
	}
}
