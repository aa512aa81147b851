/*
 * Collects live measurement data pushed in from outside into one RealTime object, and tells
 * registered observers when a run starts, changes and stops. The static methods are the entry
 * points: each looks up the registered real-time service and forwards to its instance method, and
 * does nothing when none is registered. OnStarted must come first in a run because it creates the
 * RealTime that every InjectData overload writes into. The four data shapes fill different parts
 * of a mode's detector result: statistics per analyte, a time table per analyte and replicate,
 * spectra per replicate, and signal matrices per analyte.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DRALAREN.PelsaRa.ElanServices.RealTime;

namespace DRALAREN.PelsaRa.ElanServices
{
	public class ElanRealTimeService : IRealTimeService
	{
		/// <summary>
		/// Observers are called in the order they were added. IsRealTimeServiceWorking treats an
		/// empty list as not working.
		/// </summary>
		private List<IRealTimeServiceObserver> _observers;

		/// <summary>
		/// Null until the first OnStartedImpl, so each InjectDataImpl overload needs a start to
		/// have happened first.
		/// </summary>
		private RealTime.RealTime _currentRealTime;

		/// <summary>
		/// Static, so the flag is shared by every instance. It is only written by
		/// SetSimulatedRealtimeRun and read by IsSimulatedRealtimeRun.
		/// </summary>
		private static bool _isSimulatedRealtimeRun = false;

		public ElanRealTimeService()
		{
			this._observers = new List<IRealTimeServiceObserver>();
		}

		public virtual RealTime.RealTime CurrentRealTime
		{
			get
			{
				return this._currentRealTime;
			}
		}

		public virtual void AddObserver(IRealTimeServiceObserver observer)
		{
			this._observers.Add(observer);
		}

		public virtual void RemoveObserver(IRealTimeServiceObserver observer)
		{
			this._observers.Remove(observer);
		}

		/// <summary>
		/// Each start replaces the previous RealTime with an empty one, so no data carries over
		/// from an earlier run. Observers are called after the replacement.
		/// </summary>
		public void OnStartedImpl()
		{
			this._currentRealTime = new RealTime.RealTime();
			// Observers must not add or remove observers while being notified: changing the list
			// during this foreach makes the enumerator throw InvalidOperationException.
			foreach (IRealTimeServiceObserver realTimeServiceObserver in this._observers)
			{
				realTimeServiceObserver.OnRealTimeStarted();
			}
		}

		public void OnChangedImpl()
		{
			foreach (IRealTimeServiceObserver realTimeServiceObserver in this._observers)
			{
				realTimeServiceObserver.OnRealTimeChanged();
			}
		}

		public void OnStoppedImpl()
		{
			foreach (IRealTimeServiceObserver realTimeServiceObserver in this._observers)
			{
				realTimeServiceObserver.OnRealTimeStopped();
			}
		}

		/// <summary>
		/// Pads each per-analyte list with placeholders (null analytes, 0.0 values) until
		/// AnalyteIdx is a valid index, then stores the summary there. For example, with 2 analytes
		/// known and AnalyteIdx 4, slots 2 and 3 get null and slot 4 gets the new Analyte.
		/// </summary>
		public void InjectDataImpl(NumericDataSummary numericDataSummary)
		{
			while (this._currentRealTime.Analytes.Count <= numericDataSummary.AnalyteIdx)
			{
				this._currentRealTime.Analytes.Add(null);
			}
			// An Analyte is created only the first time its index is seen, so the name and mass in
			// later data for that index are ignored.
			if (this._currentRealTime.Analytes[numericDataSummary.AnalyteIdx] == null)
			{
				Analyte analyte = new Analyte();
				analyte.DisplayName = numericDataSummary.AnalyteName.Trim();
				analyte.Mass = numericDataSummary.Mass;
				this._currentRealTime.Analytes[numericDataSummary.AnalyteIdx] = analyte;
			}
			// The detector entry for Mode must already exist in Detectors, because nothing here
			// creates it.
			RealTimeDetectorResult realTimeDetectorResult = this._currentRealTime.Detectors[numericDataSummary.Mode];
			if (realTimeDetectorResult.AnalyteAverageIntensity == null)
			{
				realTimeDetectorResult.AnalyteAverageIntensity = new List<double>();
			}
			while (realTimeDetectorResult.AnalyteAverageIntensity.Count <= numericDataSummary.AnalyteIdx)
			{
				realTimeDetectorResult.AnalyteAverageIntensity.Add(0.0);
			}
			realTimeDetectorResult.AnalyteAverageIntensity[numericDataSummary.AnalyteIdx] = numericDataSummary.Average;
			if (realTimeDetectorResult.AnalyteStdDev == null)
			{
				realTimeDetectorResult.AnalyteStdDev = new List<double>();
			}
			while (realTimeDetectorResult.AnalyteStdDev.Count <= numericDataSummary.AnalyteIdx)
			{
				realTimeDetectorResult.AnalyteStdDev.Add(0.0);
			}
			realTimeDetectorResult.AnalyteStdDev[numericDataSummary.AnalyteIdx] = numericDataSummary.Sd;
			if (realTimeDetectorResult.AnalyteRSD == null)
			{
				realTimeDetectorResult.AnalyteRSD = new List<double>();
			}
			while (realTimeDetectorResult.AnalyteRSD.Count <= numericDataSummary.AnalyteIdx)
			{
				realTimeDetectorResult.AnalyteRSD.Add(0.0);
			}
			realTimeDetectorResult.AnalyteRSD[numericDataSummary.AnalyteIdx] = numericDataSummary.Rsd;
		}

		/// <summary>
		/// A negative Reading is clamped to 0 on the passed object itself, so the caller sees the
		/// change. The counts come from the latest point, not from the largest value seen.
		/// </summary>
		public void InjectDataImpl(NumericData numericData)
		{
			if (numericData.Reading < 0)
			{
				numericData.Reading = 0;
			}
			// For example, Replicate 2 and Reading 0 give ReplicateCount 3 and ReadingCount 1.
			this._currentRealTime.ReplicateCount = numericData.Replicate + 1;
			this._currentRealTime.ReadingCount = numericData.Reading + 1;
			while (this._currentRealTime.Analytes.Count <= numericData.AnalyteIdx)
			{
				this._currentRealTime.Analytes.Add(null);
			}
			if (this._currentRealTime.Analytes[numericData.AnalyteIdx] == null)
			{
				Analyte analyte = new Analyte();
				analyte.DisplayName = numericData.AnalyteName.Trim();
				analyte.Mass = numericData.AnalyteMass;
				this._currentRealTime.Analytes[numericData.AnalyteIdx] = analyte;
			}
			RealTimeDetectorResult realTimeDetectorResult = this._currentRealTime.Detectors[numericData.Mode];
			if (realTimeDetectorResult.Times == null)
			{
				realTimeDetectorResult.Times = new List<double>();
			}
			while (realTimeDetectorResult.Times.Count <= numericData.Replicate)
			{
				realTimeDetectorResult.Times.Add(0.0);
			}
			// Times is indexed by replicate only and shared by all analytes of this mode, so the
			// last analyte's XTime for a replicate is the one kept.
			realTimeDetectorResult.Times[numericData.Replicate] = numericData.XTime;
			if (realTimeDetectorResult.TableValues == null)
			{
				realTimeDetectorResult.TableValues = new List<IList<double>>();
			}
			while (realTimeDetectorResult.TableValues.Count <= numericData.AnalyteIdx)
			{
				realTimeDetectorResult.TableValues.Add(null);
			}
			if (realTimeDetectorResult.TableValues[numericData.AnalyteIdx] == null)
			{
				realTimeDetectorResult.TableValues[numericData.AnalyteIdx] = new List<double>();
			}
			// Holds the intensity at [analyte][replicate]. Reading is not an index here, so a
			// later reading of the same replicate overwrites the earlier one.
			IList<double> list = realTimeDetectorResult.TableValues[numericData.AnalyteIdx];
			while (list.Count <= numericData.Replicate)
			{
				list.Add(0.0);
			}
			list[numericData.Replicate] = numericData.YIntensity;
		}

		/// <summary>
		/// Spectra carry no analyte and no reading. Each replicate gets one dictionary from mass to
		/// intensity, and ReadingCount is left as it was.
		/// </summary>
		public void InjectDataImpl(SpectralData spectralData)
		{
			this._currentRealTime.ReplicateCount = spectralData.Replicate + 1;
			RealTimeDetectorResult realTimeDetectorResult = this._currentRealTime.Detectors[spectralData.Mode];
			if (realTimeDetectorResult.SpectralValues == null)
			{
				realTimeDetectorResult.SpectralValues = new List<IDictionary<double, double>>();
			}
			while (realTimeDetectorResult.SpectralValues.Count <= spectralData.Replicate)
			{
				realTimeDetectorResult.SpectralValues.Add(null);
			}
			if (realTimeDetectorResult.SpectralValues[spectralData.Replicate] == null)
			{
				realTimeDetectorResult.SpectralValues[spectralData.Replicate] = new Dictionary<double, double>();
			}
			// The key is the exact double mass: the same mass arriving again in a replicate
			// overwrites its intensity.
			realTimeDetectorResult.SpectralValues[spectralData.Replicate][spectralData.XMass] = spectralData.YIntensity;
		}

		public void InjectDataImpl(SignalData signalData)
		{
			if (signalData.Reading < 0)
			{
				signalData.Reading = 0;
			}
			this._currentRealTime.ReplicateCount = signalData.Replicate + 1;
			this._currentRealTime.ReadingCount = signalData.Reading + 1;
			while (this._currentRealTime.Analytes.Count <= signalData.AnalyteIdx)
			{
				this._currentRealTime.Analytes.Add(null);
			}
			if (this._currentRealTime.Analytes[signalData.AnalyteIdx] == null)
			{
				Analyte analyte = new Analyte();
				analyte.DisplayName = signalData.AnalyteName.Trim();
				analyte.Mass = signalData.AnalyteMass;
				this._currentRealTime.Analytes[signalData.AnalyteIdx] = analyte;
			}
			RealTimeDetectorResult realTimeDetectorResult = this._currentRealTime.Detectors[signalData.Mode];
			if (realTimeDetectorResult.SignalValues == null)
			{
				realTimeDetectorResult.SignalValues = new List<double[,]>();
			}
			while (realTimeDetectorResult.SignalValues.Count <= signalData.AnalyteIdx)
			{
				realTimeDetectorResult.SignalValues.Add(null);
			}
			if (realTimeDetectorResult.SignalValues[signalData.AnalyteIdx] == null)
			{
				// The matrix is sized once, from the totals of the first point seen for this
				// analyte. For example, TotalReplicates 3 and TotalReadings 5 allow Replicate 0 to
				// 2 and Reading 0 to 4; a point outside that throws IndexOutOfRangeException.
				realTimeDetectorResult.SignalValues[signalData.AnalyteIdx] = new double[signalData.TotalReplicates, signalData.TotalReadings];
			}
			realTimeDetectorResult.SignalValues[signalData.AnalyteIdx][signalData.Replicate, signalData.Reading] = signalData.YIntensity;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsRealTimeServiceWorking()
		{
			// The as-cast style is not used, so a registered service of another type throws.
			// Working means at least one observer is attached.
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			return elanRealTimeService != null && elanRealTimeService._observers.Count > 0;
		}

		public static void SetSimulatedRealtimeRun([MarshalAs(UnmanagedType.U1)] bool enableRunFlag)
		{
			ElanRealTimeService._isSimulatedRealtimeRun = enableRunFlag;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsSimulatedRealtimeRun()
		{
			return ElanRealTimeService._isSimulatedRealtimeRun;
		}

		/// <summary>
		/// OnStarted, OnChanged, OnStopped and the InjectData overloads all follow one pattern:
		/// resolve the registered service, skip when it is null, and forward.
		/// </summary>
		public static void OnStarted()
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.OnStartedImpl();
			}
		}

		public static void OnChanged()
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.OnChangedImpl();
			}
		}

		public static void OnStopped()
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.OnStoppedImpl();
			}
		}

		public static void InjectData(NumericDataSummary numericDataSummary)
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.InjectDataImpl(numericDataSummary);
			}
		}

		public static void InjectData(NumericData numericData)
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.InjectDataImpl(numericData);
			}
		}

		public static void InjectData(SpectralData spectralData)
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.InjectDataImpl(spectralData);
			}
		}

		public static void InjectData(SignalData signalData)
		{
			ElanRealTimeService elanRealTimeService = (ElanRealTimeService)ServiceLocator.RealTimeService;
			if (elanRealTimeService != null)
			{
				elanRealTimeService.InjectDataImpl(signalData);
			}
		}
	}
}
