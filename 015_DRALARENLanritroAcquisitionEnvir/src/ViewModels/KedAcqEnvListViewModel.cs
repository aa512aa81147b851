/*
 * Holds the KED list: sorting does nothing, so items stay in insertion and drop order, and the
 * item named "Helium KED" can never be removed.
 */
using CommonControls;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
	public class KedAcqEnvListViewModel : AcqEnvListViewModel
	{
		public KedAcqEnvListViewModel(int numGasChannels, bool isModelX, bool isGama)
			: base(numGasChannels, isModelX, isGama)
		{
		}

        public override void SortAcqEnvItems()
        {
	
        }

        protected override bool CanRemoveAcqEnvItem()
		{
			// The base check runs first, so the indexer is only reached when SelectedIndex is not
			// -1.
			return base.CanRemoveAcqEnvItem() && AcqEnvItems[SelectedIndex].AcqEnvName != "Helium KED";
		}
	}
}
