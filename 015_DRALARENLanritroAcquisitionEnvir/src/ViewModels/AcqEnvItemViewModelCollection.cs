/*
 * Flattens several arrays of item view models into one observable list in argument order, with
 * lookup by environment name and a combined error flag.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class AcqEnvItemViewModelCollection : ObservableCollection<AcqEnvItemViewModel>
    {
        public AcqEnvItemViewModelCollection(params AcqEnvItemViewModel[][] acqEnvItems)
        {
            foreach (var acqEnvItemViewModels in acqEnvItems)
                foreach (var acqEnvItemViewModel in acqEnvItemViewModels)
                    Add(acqEnvItemViewModel);
        }

        /// <summary>
        /// Returns the first match, or null if none; later duplicates are never reached.
        /// </summary>
        public AcqEnvItemViewModel this[string acqEnvName]
        {
            get { return Items.FirstOrDefault((acqEnvItemViewModel => acqEnvItemViewModel.AcqEnvName == acqEnvName)); }
        }

        public bool HasErrors
        {
            // False when empty; otherwise true if any item has a data or UI error.
            get { return this.Any(acqEnvItemViewModel => acqEnvItemViewModel.HasDataError || acqEnvItemViewModel.HasUiError); }
        }
    }
}
