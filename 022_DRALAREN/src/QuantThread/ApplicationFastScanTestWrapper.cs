/*
 * Lets a test harness drive the fast-scan screens without the UI by setting inputs on the view
 * models reached through the inherited _fastScanView, loading methods, starting analyses and
 * reading back transport-efficiency results. String arguments arrive as null-terminated char
 * pointers, are copied into managed strings and, where needed, parsed by name into enum values.
 * Operations the view models keep non-public (loading a method, analyzing a sample, toggling the
 * histogram) are called by reflection using the method name. Acquisition-complete events from
 * three per-environment aggregators are relayed to OnAcquisitionComplete, which fires only after
 * SubscribeToAcquisitionComplete has been called with the application id;
 * UnsubscribeToAcquisitionComplete should get the same id.
 */
using System;
using System.Linq;
using DRALAREN.Lanritro.FastScan.Acquisition;
using DRALAREN.Lanritro.FastScan.Enums;
using DRALAREN.Lanritro.FastScan.ViewModels;
using DRALAREN.Lanritro.FastScan.Types;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using DRALAREN.Lanritro.FastScan.Events;
using CommonControls;
using CommonControls.Helpers;

namespace QuantThread
{
    abstract class ApplicationFastScanTestWrapper : ApplicationFastScanWrapper
    {
        public delegate void AcquisitionCompleteDelegate();

        public  event AcquisitionCompleteDelegate OnAcquisitionComplete;

        /// <summary>
        /// Shared handler for every subscribed aggregator; the event arguments are ignored, so
        /// listeners learn only that some acquisition finished, not which environment it came from.
        /// </summary>
        public    void AcquisitionComplete(AcquisitionCompleteEventArgs args)
        {
            this.raise_OnAcquisitionComplete();
        }

        /// <summary>
        /// Visits tabs 1, 2 and 0 in turn and clears each one. ClearTabCalibration acts on whatever
        /// CurrentEnvironmentViewModel is after each switch. The order leaves the view on tab 0
        /// when the method returns.
        /// </summary>
        public void ClearCalibration()
        {
            ChangeTab(1);
            ClearTabCalibration();
            ChangeTab(2);
            ClearTabCalibration();
            ChangeTab(0);
            ClearTabCalibration();
        }

        public void ChangeTab(int tabIndex)
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TabIndex = tabIndex;
        }
        
        public void NewMethod()
        {
             _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.MethodViewModel.ClearData();
        }    
        
        /// <summary>
        /// Enum.Parse is case-sensitive here, so the text must match an EnumCalibrationType member
        /// name exactly. An unknown name throws ArgumentException before any property is set.
        /// </summary>
        public unsafe void SetCalibViewCalType(char* calibrationType)
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.CalibrationViewModel.SelectedCalibrationType = (EnumCalibrationType)Enum.Parse(typeof(EnumCalibrationType),new string(calibrationType));
        }

        public unsafe void SetWorkflowCalibrationType(char* calibrationType)
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentWorkflowViewModel.SelectedCalibrationType = (EnumCalibrationType)Enum.Parse(typeof(EnumCalibrationType),new string(calibrationType));
        }
        
        /// <summary>
        /// Empties the results grid and resets the sample and transport-efficiency inputs. The
        /// nullable numeric fields are set to null and the sample name to an empty string.
        /// </summary>
        public void Clear()
        {
            _fastScanView.FastScanResultsView.FastScanResultsViewModel.ResultsGridViewModel.ResultsGridDataCollection.Clear();
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.SampleEnvironmentViewModel.SampleWorkflowViewModel.TransportEfficiency = null;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.SampleEnvironmentViewModel.SampleWorkflowViewModel.SampleName = "";
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TeEnvironmentViewModel.TeWorkflowViewModel.MassConcentration = null;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TeEnvironmentViewModel.TeWorkflowViewModel.ParticleConcentration = null;
        }

        /// <summary>
        /// Attaches the same handler to the SQ, CalPSQ and TransportEfficiency aggregators for this
        /// application id, so a completed acquisition in any of the three raises
        /// OnAcquisitionComplete.
        /// </summary>
        public void SubscribeToAcquisitionComplete(string appId)
        {
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.SQ).GetEvent<AcquisitionCompleteEvent>().Subscribe(AcquisitionComplete);
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.CalPSQ).GetEvent<AcquisitionCompleteEvent>().Subscribe(AcquisitionComplete);
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.TransportEfficiency).GetEvent<AcquisitionCompleteEvent>().Subscribe(AcquisitionComplete);
        }

        public void UnsubscribeToAcquisitionComplete(string appId)
        {
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.SQ).GetEvent<AcquisitionCompleteEvent>().Unsubscribe(AcquisitionComplete);
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.CalPSQ).GetEvent<AcquisitionCompleteEvent>().Unsubscribe(AcquisitionComplete);
            AcquisitionNotifier.EventAggregator(appId, EnumEnvironmentType.TransportEfficiency).GetEvent<AcquisitionCompleteEvent>().Unsubscribe(AcquisitionComplete);
        }
        
        public unsafe void SelectTransportEfficiencyType(char* transportEfficiencyType)
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TeEnvironmentViewModel.TeWorkflowViewModel.SelectedTransportEfficiencyType =
                (EnumTransportEfficiencyType)Enum.Parse(typeof(EnumTransportEfficiencyType),new string(transportEfficiencyType));
        }

        /// <summary>
        /// The value is widened to double? because SampleFlowRate is nullable. This method can only
        /// set a value and cannot clear it.
        /// </summary>
        public void SetFlowRate(double flowRate)
        {
            double? flowRate2 = flowRate;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentWorkflowViewModel.SampleFlowRate = flowRate2;
        }

        /// <summary>
        /// Builds a notification holding the file name and the current environment's
        /// MethodViewModel, and lets its FileHelper read the file into it. The same notification is
        /// then passed as the single argument to the private SetupLoadedMethod. If that method is
        /// renamed, GetMethod returns null and the call fails with NullReferenceException.
        /// Exceptions raised inside it arrive wrapped in TargetInvocationException.
        /// </summary>
        public unsafe void LoadMethod(char* filename)
        {
            LoadMethodFileNotification notification = null;
            List<object> lst = null;
            notification = new LoadMethodFileNotification();
            notification.FileName = new string(filename);
            notification.MethodViewModel = _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.MethodViewModel;
            notification.MethodViewModel.FileHelper.ReadMethodFile(notification);
            lst = new List<object>();
            lst.Add(notification);
            typeof(MethodViewModel).GetMethod("SetupLoadedMethod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.MethodViewModel,lst.ToArray());
        }

        public void SetParticleConcentration(double particleConcentration)
        {
            double? pntPerSec = particleConcentration;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TeEnvironmentViewModel.TeWorkflowViewModel.ParticleConcentration = pntPerSec;
        }
        
        /// <summary>
        /// Stores the enum's numeric value, not its name, in StandardNumber.
        /// </summary>
        public unsafe void SetSampleType(char* sampleType)
        {
            int? sampleTypeNumber = (int)((EnumSampleType)(Enum.Parse(typeof(EnumSampleType),new string(sampleType))));
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentWorkflowViewModel.StandardNumber = sampleTypeNumber;
        }

        /// <summary>
        /// Calls the private AnalyzeSample with the parsed sample type. Reflection binds to
        /// ManualSampleWorkflowViewModel, so Invoke throws TargetException if
        /// CurrentWorkflowViewModel is not an instance of that type.
        /// </summary>
        public unsafe void StartAnlysis(char* sampleType)
        {
            List<object> lst = null;
            EnumSampleType sampleType2 = (EnumSampleType)(Enum.Parse(typeof(EnumSampleType),new string(sampleType)));
            lst = new List<object>();
            lst.Add(sampleType2);
            typeof(ManualSampleWorkflowViewModel).GetMethod("AnalyzeSample", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentWorkflowViewModel,lst.ToArray());
        }

        public double GetResultsTransportEfficiency()
        {
            // The explicit cast from a nullable throws InvalidOperationException when no transport
            // efficiency has been set yet.
            var transportEfficiency = (double)_fastScanView.FastScanResultsView.FastScanResultsViewModel.MethodResultsViewModel.TransportEfficiency;
            return transportEfficiency;
        }

        public double GetCalculatedTransportEfficiency()
        {
            var transportEfficiency2 = _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.TeEnvironmentViewModel.TeWorkflowViewModel.CalculatedTransportEfficiency;
            // .Value throws InvalidOperationException if the efficiency has not been calculated
            // yet.
            return transportEfficiency2.Value;
        }

        public double GetWorkflowTransportEfficiency()
        {
            var transportEfficiency = _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.SampleEnvironmentViewModel.SampleWorkflowViewModel.TransportEfficiency;
            // .Value throws InvalidOperationException when the workflow value is null, as it is
            // right after Clear.
            return transportEfficiency.Value;
        }

        public unsafe void SetSampleName(char* sampleName)
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.SampleEnvironmentViewModel.SampleWorkflowViewModel.SampleName = new string(sampleName);
        }

        public void ToggleHistogram()
        {
            // null is passed as the argument array because ToggleHistogram is called with no
            // parameters.
            typeof(HistogramResultsViewModel).GetMethod("ToggleHistogram", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_fastScanView.FastScanResultsView.FastScanResultsViewModel.HistogramResultsViewModel,null);
        }

        /// <summary>
        /// Calls ClearCalibration once with Mass selected and once with Size selected. The
        /// selection is left at Size afterwards.
        /// </summary>
        private void ClearTabCalibration()
        {
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.CalibrationViewModel.SelectedCalibrationType = EnumCalibrationType.Mass;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.CalibrationViewModel.ClearCalibration();
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.CalibrationViewModel.SelectedCalibrationType = EnumCalibrationType.Size;
            _fastScanView.FastScanAnalysisView.FastScanAnalysisViewModel.CurrentEnvironmentViewModel.CalibrationViewModel.ClearCalibration();
        }

        protected void raise_OnAcquisitionComplete()
        {
            // The delegate is copied to a local before the null check, so a listener removed on
            // another thread between the check and the call cannot cause a null invocation.
            AcquisitionCompleteDelegate acquisitionCompleteEvent = null;
            acquisitionCompleteEvent = OnAcquisitionComplete;
            if (acquisitionCompleteEvent != null)
            {
                acquisitionCompleteEvent();
            }
        }
    }
}
