using System.ComponentModel;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Base class for sub viewmodels which belong to a single section
    /// </summary>
    public abstract class LogBookSectionSubViewModel : LogBookModeSubViewModel
    {
        /// <summary>
        /// Creates a new instance of <see cref="LogBookSectionSubViewModel"/>
        /// </summary>
        /// <param name="sectionViewModel">the section viewmodel</param>
        public LogBookSectionSubViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel.ModeViewModel)
        {
            // The base constructor ran while this property was still null, so the overridden view
            // returned null there and nothing was hooked. The hook below subscribes to the section
            // view once it is reachable.
            SectionViewModel = sectionViewModel;
            HookPerformanceChecksViewCollectionChanged();
        }

        /// <summary>
        /// Gets the section viewmodel
        /// </summary>
        public LogBookSectionViewModel SectionViewModel { get; private set; }

        /// <summary>
        /// A <see cref="ICollectionView"/> representing a view onto the <see cref="PerformanceCheckViewModel"/> of the section
        /// </summary>
        public override ICollectionView PerformanceChecksView
        {
            get
            {
                if (SectionViewModel == null)
                    return null;

                return SectionViewModel.PerformanceChecksView;
            }
        }
    }
}
