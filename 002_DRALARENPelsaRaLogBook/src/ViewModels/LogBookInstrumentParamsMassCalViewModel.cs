using System.Windows.Input;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Exceptions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Represents the model for the mass cal parameter view
    /// </summary>
	public class LogBookInstrumentParamsMassCalViewModel : LogBookSectionSubViewModel
    {
        /// <summary>
        /// Creates a new instance of <see cref="LogBookInstrumentParamsMassCalViewModel"/>
        /// </summary>
        public LogBookInstrumentParamsMassCalViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel)
        {
            // CurrentPerformanceCheck is derived from the section's active check. Each change of
            // that check is forwarded here, and the save command's enabled state is re-evaluated.
            SectionViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == PropertySupport.ExtractPropertyName(() => SectionViewModel.ActivePerformanceCheck))
                    {
                        // The cast relies on SaveToFileCommand always being created as a
                        // DelegateCommand below.
                        RaisePropertyChanged(() => CurrentPerformanceCheck);
                        ((DelegateCommand)SaveToFileCommand).RaiseCanExecuteChanged();
                    }
                };

            // Saving is disabled while the section has no active check.
            SaveToFileCommand = new DelegateCommand(OnSaveToFile, () => CurrentPerformanceCheck != null);
            ApplyTargetSelectRequest = new InteractionRequest<ApplyTargetSelectNotification>();
        }

        /// <summary>
        /// Currently selected performance check. Initially its the top item in the view
        /// </summary>
        public PerformanceCheck CurrentPerformanceCheck
        {
            get
            {
                if (SectionViewModel.ActivePerformanceCheck != null)
                {
                    return SectionViewModel.ActivePerformanceCheck.PerformanceCheck;
                }
                return null;
            }
        }

        /// <summary>
        /// The interactivity request to save the target as new tuning file
        /// </summary>
        public InteractionRequest<ApplyTargetSelectNotification> ApplyTargetSelectRequest { get; private set; }

        /// <summary>
        /// Command to raise the save to file event
        /// </summary>
        public ICommand SaveToFileCommand { get; private set; }

        /// <summary>
        /// Event handler if the user wants to apply the mass cal and save it as new or update existing file
        /// </summary>
        public void OnSaveToFile()
        {
            // The callback runs with the user's choice of target. TargetExtension carries no
            // leading dot.
            ApplyTargetSelectRequest.Raise(
                new ApplyTargetSelectNotification
                    {
                        Title = DRALAREN.PelsaRa.LogBook.Properties.Resources.ApplyMassCalToFileTitle,
                        TargetExtension = "tun",
                        DefaultTargetFolder = SystemInfo.Instance.TuningFolder
                    },
                x =>
                    {
                        if (x.TargetType == ApplyTargetType.ExistingTargetFile)
                        {
                            // For an existing file, its mass cal is loaded first. If the load
                            // fails, nothing is applied.
                            if (!InstrumentParameterManager.Instance.LoadMassCalFile(x.TargetFileName))
                            {
                                return;
                            }
                        }
                        
                        // The second argument is true for every target type except an existing
                        // file.
                        InstrumentParameterManager.Instance.ApplyMassCalFromPerformanceCheck(CurrentPerformanceCheck,
                            x.TargetType != ApplyTargetType.ExistingTargetFile);
                    });
        }
    }
}
