/*
 * Routes instrument, method, calibration, results and batch commands from the host to the single
 * NanoControlWrapper instance, so all calls here act on the same shared wrapper state. Initialize
 * is meant to run first: it initializes the wrapper and then attaches this class's pump, analysis,
 * autosampler and plasma handlers to the wrapper's events. The only value kept locally is the
 * view-switch flag. Each getter returns the wrapper's value unchanged, except GetCalibrationPoint,
 * which has the wrapper fill a local pair by reference.
 */
using System.Collections.Generic;
using GalleVan.NanoApplication.ViewModel;
using GalleVan.NanoApplication.View;

namespace NanoApplication
{
	public partial class NanoApplication
	{
		/// <summary>
		/// Records which view layout is active; it starts false, so the first SwitchViews call
		/// sends true.
		/// </summary>
		private bool viewsSwitched;

		public void Initialize()
		{
			NanoControlWrapper.Instance.Initialize();
			// Handlers are attached only after the wrapper is initialized, so events raised during
			// its initialization never reach them; each extra Initialize call attaches every
			// handler again, and one event then runs it once per subscription.
			NanoControlWrapper.Instance.OnStartPump += HandleStartPump;
			NanoControlWrapper.Instance.OnStopPump += HandleStopPump;
			NanoControlWrapper.Instance.OnStartAnalysis += HandleStartAnalysis;
			NanoControlWrapper.Instance.OnValidateAutosampler += HandleValidateAutosampler;
			NanoControlWrapper.Instance.OnStopPlasma += HandleStopPlasma;
		}

		public void SetPumpSpeed(double pumpSpeed)
		{
			NanoControlWrapper.Instance.SetPumpSpeed(pumpSpeed);
		}

		public void SwitchViews()
		{
			// The flag is flipped before forwarding so the wrapper gets the new state: false
			// becomes true on the first call and false again on the second.
			viewsSwitched = !viewsSwitched;
			NanoControlWrapper.Instance.SwitchViews(viewsSwitched);
		}

		public bool AreButtonsEnabled()
		{
			return NanoControlWrapper.Instance.AreButtonsEnabled();
		}

		public void CancelAnalysis()
		{
			NanoControlWrapper.Instance.CancelAnalysis();
		}

		public void SetWorkflowCalibrationType(string calibrationType)
		{
			NanoControlWrapper.Instance.SetWorkflowCalibrationType(calibrationType);
		}

		public void SetSampleType(string sampleType)
		{
			NanoControlWrapper.Instance.SetSampleType(sampleType);
		}

		public void StartAnalysis(string sampleType)
		{
			// The sample type is forwarded to the wrapper's StartAnlysis method with no local
			// checks.
			NanoControlWrapper.Instance.StartAnlysis(sampleType);
		}

		public void SetConcentration(int standard, int concentration, string calibrationType, string standardName)
		{
			NanoControlWrapper.Instance.SetConcentration(standard, concentration, calibrationType, standardName);
		}

		/// <summary>
		/// Both arguments are ints here, whereas SetConcentration and SetSampleType take
		/// calibration and sample types as strings.
		/// </summary>
		public void AddConcentration(int calibrationType, int sampleType)
		{
			NanoControlWrapper.Instance.AddConcentration(calibrationType, sampleType);
		}

		public void EnableLinearThruZero(bool enable)
		{
			NanoControlWrapper.Instance.EnableLinearThruZero(enable);
		}

		public KeyValuePair<double, double> GetCalibrationPoint(int index)
		{
			// Starts from the default pair (0, 0), which the wrapper overwrites through the ref
			// argument; if the wrapper leaves it untouched, the caller gets (0, 0) back.
			KeyValuePair<double, double> point = new KeyValuePair<double, double>();
			NanoControlWrapper.Instance.GetCalibrationPoint(ref point, index);
			return point;
		}

		public void ClearCalibration()
		{
			NanoControlWrapper.Instance.ClearCalibration();
		}

		/// <summary>
		/// The filename is forwarded as given; no path checks happen here, and the same holds for
		/// every other file and folder argument in this class.
		/// </summary>
		public void SaveCalibration(string filename)
		{
			NanoControlWrapper.Instance.SaveCalibration(filename);
		}

		public void LoadCalibration(string filename)
		{
			NanoControlWrapper.Instance.LoadCalibration(filename);
		}

		/// <summary>
		/// All eleven values are forwarded in the same order; because several share the double
		/// type, swapping two of them at a call site still compiles but sends the wrong quantity.
		/// </summary>
		public void SetupMethod(int dwellTime, int scanTime, string mnemonic, double mass, double density, double massFraction, double ionizationEfficiency, string gasNameAndMode, double gasFlow, double rpq, int aft)
		{
			NanoControlWrapper.Instance.SetupMethod(dwellTime, scanTime, mnemonic, mass, density, massFraction, ionizationEfficiency, gasNameAndMode, gasFlow, rpq, aft);
		}

		public void SetFlowRate(double flowRate)
		{
			NanoControlWrapper.Instance.SetFlowRate(flowRate);
		}

		/// <summary>
		/// This is one of three transport efficiency getters, along with
		/// GetCalculatedTransportEfficiency and GetWorkflowTransportEfficiency, and each reads a
		/// separate wrapper value.
		/// </summary>
		public double GetResultsTransportEfficiency()
		{
			return NanoControlWrapper.Instance.GetResultsTransportEfficiency();
		}

		public void SetDensity(double density)
		{
			NanoControlWrapper.Instance.SetDensity(density);
		}

		public void SetMassFraction(double massFraction)
		{
			NanoControlWrapper.Instance.SetMassFraction(massFraction);
		}

		public void SetIonizationEfficiency(double ionizationEfficiency)
		{
			NanoControlWrapper.Instance.SetIonizationEfficiency(ionizationEfficiency);
		}

		public void SetCalibViewCalType(string calibrationType)
		{
			NanoControlWrapper.Instance.SetCalibViewCalType(calibrationType);
		}

		public void NewMethod()
		{
			NanoControlWrapper.Instance.NewMethod();
		}

		public int GetCalibrationCount(string calibrationType)
		{
			return NanoControlWrapper.Instance.GetCalibrationCount(calibrationType);
		}

		public double GetStandardConc(int index, string calibrationType)
		{
			return NanoControlWrapper.Instance.GetStandardConc(index, calibrationType);
		}

		public void SaveMethod(string filename)
		{
			NanoControlWrapper.Instance.SaveMethod(filename);
		}

		public void LoadMethod(string filename)
		{
			NanoControlWrapper.Instance.LoadMethod(filename);
		}

		public void ChangeTab(int tabIndex)
		{
			NanoControlWrapper.Instance.ChangeTab(tabIndex);
		}

		public void CopyTransportEfficiencyCalibration()
		{
			NanoControlWrapper.Instance.CopyTransportEfficiencyCalibration();
		}

		public void SelectTransportEfficiencyType(string transportEfficiencyType)
		{
			NanoControlWrapper.Instance.SelectTransportEfficiencyType(transportEfficiencyType);
		}

		public void SetParticleConcentration(double particleConcentration)
		{
			NanoControlWrapper.Instance.SetParticleConcentration(particleConcentration);
		}

		public void Clear()
		{
			NanoControlWrapper.Instance.Clear();
		}

		/// <summary>
		/// The delays are ints and the speeds are doubles, passed in pairs of delay and speed for
		/// the sample flush, read and wash stages.
		/// </summary>
		public void SetPumpSettings(int sampleFlushDelay, double sampleFlushSpeed, int readDelay, double readSpeed, int washDelay, double washSpeed, string pumpUnderCompControl)
		{
			NanoControlWrapper.Instance.SetPumpSettings(sampleFlushDelay, sampleFlushSpeed, readDelay, readSpeed, washDelay, washSpeed, pumpUnderCompControl);
		}

		public double GetCalculatedTransportEfficiency()
		{
			return NanoControlWrapper.Instance.GetCalculatedTransportEfficiency();
		}

		public double GetWorkflowTransportEfficiency()
		{
			return NanoControlWrapper.Instance.GetWorkflowTransportEfficiency();
		}

		public void SetSampleName(string sampleName)
		{
			NanoControlWrapper.Instance.SetSampleName(sampleName);
		}

		public void SetFittingType(string fittingType)
		{
			NanoControlWrapper.Instance.SetFittingType(fittingType);
		}

		/// <summary>
		/// Takes the value as a string, whereas GetResultsTransportEfficiency returns a double; any
		/// conversion happens in the wrapper.
		/// </summary>
		public void SetResultsTransportEfficiency(string transportEfficiency)
		{
			NanoControlWrapper.Instance.SetResultsTransportEfficiency(transportEfficiency);
		}

		public void SetMassConcentration(double massConcentration)
		{
			NanoControlWrapper.Instance.SetMassConcentration(massConcentration);
		}

		public void SetResultsDensity(double density)
		{
			NanoControlWrapper.Instance.SetResultsDensity(density);
		}

		public void SetResultsMassFraction(double massFraction)
		{
			NanoControlWrapper.Instance.SetResultsMassFraction(massFraction);
		}

		public void SetResultsIonizationEfficiency(double ionizationEfficiency)
		{
			NanoControlWrapper.Instance.SetResultsIonizationEfficiency(ionizationEfficiency);
		}

		public void SetResultsCalEnableBlankSubtraction(bool enable)
		{
			NanoControlWrapper.Instance.SetResultsCalEnableBlankSubtraction(enable);
		}

		public void SetResultsCalEnableLinearThruZero(bool enable)
		{
			NanoControlWrapper.Instance.SetResultsCalEnableLinearThruZero(enable);
		}

		public void ApplyTEToSample()
		{
			NanoControlWrapper.Instance.ApplyTEToSample();
		}

		public void ApplyBlankSubtraction(bool apply)
		{
			NanoControlWrapper.Instance.ApplyBlankSubtraction(apply);
		}

		public void RevertModifications()
		{
			NanoControlWrapper.Instance.RevertModifications();
		}

		public void AnalyzeBatch()
		{
			NanoControlWrapper.Instance.AnalyzeBatch();
		}

		/// <summary>
		/// Each call hands one batch entry to the wrapper, built from the autosampler location,
		/// sample id, measurement type, flow rate, transport efficiency and method name;
		/// ClearBatch, LoadBatch, AnalyzeBatch and ContinueBatch all act on the batch the wrapper
		/// holds.
		/// </summary>
		public void AddBatchAction(int asLocation, string sampleId, string measurementType, double sampleFlowRate, double transportEfficiency, string methodName)
		{
			NanoControlWrapper.Instance.AddBatchAction(asLocation, sampleId, measurementType, sampleFlowRate, transportEfficiency, methodName);
		}

		public void ClearBatch()
		{
			NanoControlWrapper.Instance.ClearBatch();
		}

		public void ContinueBatch()
		{
			NanoControlWrapper.Instance.ContinueBatch();
		}

		/// <summary>
		/// This class keeps no copy of the setting, so the value always comes straight from the
		/// wrapper.
		/// </summary>
		public bool GetForceThroughZero()
		{
			return NanoControlWrapper.Instance.GetForceThroughZero();
		}

		public bool GetApplyBlankSubtraction()
		{
			return NanoControlWrapper.Instance.GetApplyBlankSubtraction();
		}

		public void LoadBatch(string fileName)
		{
			NanoControlWrapper.Instance.LoadBatch(fileName);
		}

		public void LoadDatasetFolder(string folderName)
		{
			NanoControlWrapper.Instance.LoadDatasetFolder(folderName);
		}
	}
}
