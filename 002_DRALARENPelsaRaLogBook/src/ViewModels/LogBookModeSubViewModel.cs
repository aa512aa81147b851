using System.ComponentModel;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.Specialized;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Base class for sub viewmodels, used to avoid naming mismatches when accessing data
    /// </summary>
    public abstract class LogBookModeSubViewModel : ViewModel
    {
        /// <summary>
        /// Creates a new instance of <see cref="LogBookModeSubViewModel"/>
        /// </summary>
        /// <param name="modeViewModel">the mode viewmodel</param>
        public LogBookModeSubViewModel(LogBookModeViewModel modeViewModel)
        {
            // Must be set before the hook, because the view getter reads ModeViewModel.
            ModeViewModel = modeViewModel;
            // The virtual PerformanceChecksView runs here before a derived constructor body. A
            // derived override can therefore still see its own fields unset and return null.
            HookPerformanceChecksViewCollectionChanged();
        }

        /// <summary>
        /// Gets the mode viewmodel
        /// </summary>
        public LogBookModeViewModel ModeViewModel { get; private set; }

        /// <summary>
        /// A <see cref="ICollectionView"/> representing a view onto all <see cref="PerformanceCheckViewModel"/>
        /// </summary>
        public virtual ICollectionView PerformanceChecksView
        {
            get
            {
                if (ModeViewModel == null)
                    return null;

                return ModeViewModel.PerformanceChecksView;
            }
        }

        /// <summary>
        /// Starts listening to changes
        /// </summary>
        protected void HookPerformanceChecksViewCollectionChanged()
        {
            // No subscription is made while the view is null. Each successful call adds another
            // handler.
            if (PerformanceChecksView != null)
            {
                PerformanceChecksView.CollectionChanged += PerformanceChecksView_CollectionChanged;
            }
        }

        /// <summary>
        /// Called when a collection is changed
        /// </summary>
        protected virtual void PerformanceChecksView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // empty will be overriden by inheritors
        }
    }
}
