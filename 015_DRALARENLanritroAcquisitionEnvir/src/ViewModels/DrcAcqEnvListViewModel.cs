using System.Linq;
using CommonControls.Gases;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class DrcAcqEnvListViewModel : AcqEnvListViewModel
    {
        public DrcAcqEnvListViewModel(int numGasChannels, bool isModelX, bool isGama) :
            base(numGasChannels, isModelX, isGama) { }

        /// <summary>
        /// Moves every ammonia item below all the other items, keeping the relative order inside
        /// each group. Lists with fewer than 2 items are left as they are.
        /// </summary>
        public override void SortAcqEnvItems()
        {
            int numItems = AcqEnvItems.Count;
            if (numItems >= 2)
            {
                // Clunk sort where we move the ammonia gas to the bottom of the
                // items. We don't really need to sort them appropriately, because
                // the list box is always shown in the same order of channels each time.
                // Those items just don't get the ammonia item filled out like they
                // used to for KED/STD.
                for (int i = 0; i < numItems - 1; i++)
                {
                    var a = AcqEnvItems[i];
                    var b = AcqEnvItems[i + 1];
                    if (a.GasName == StaticGasTypes.Gases[GasEnum.Ammonia] &&
                        b.GasName != StaticGasTypes.Gases[GasEnum.Ammonia])
                    {
                        AcqEnvItems[i] = b;
                        AcqEnvItems[i + 1] = a;
                    }
                }
                var ammoniaAcqEnvItem = AcqEnvItems.FirstOrDefault(x => x.GasName == StaticGasTypes.Gases[GasEnum.Ammonia]);
                var lastNonAmmoniaAcqEnvItem = AcqEnvItems.LastOrDefault(x => x.GasName != StaticGasTypes.Gases[GasEnum.Ammonia]);
                // Repeats passes while any non-ammonia item still sits below an ammonia item. The
                // example list then becomes [O2, CH4, NH3, NH3].
                while (lastNonAmmoniaAcqEnvItem != null && ammoniaAcqEnvItem != null &&
                    AcqEnvItems.IndexOf(lastNonAmmoniaAcqEnvItem) >= AcqEnvItems.IndexOf(ammoniaAcqEnvItem))
                {
                    // Clunk sort where we move the ammonia gas to the bottom of the
                    // items. We don't really need to sort them appropriately, because
                    // the list box is always shown in the same order of channels each time.
                    // Those items just don't get the ammonia item filled out like they
                    // used to for KED/STD.
                    for (int i = 0; i < numItems - 1; i++)
                    {
                        var a = AcqEnvItems[i];
                        var b = AcqEnvItems[i + 1];
                        if (a.GasName == StaticGasTypes.Gases[GasEnum.Ammonia] &&
                            b.GasName != StaticGasTypes.Gases[GasEnum.Ammonia])
                        {
                            AcqEnvItems[i] = b;
                            AcqEnvItems[i + 1] = a;
                        }
                    }
                    ammoniaAcqEnvItem = AcqEnvItems.FirstOrDefault(x => x.GasName == StaticGasTypes.Gases[GasEnum.Ammonia]);
                    lastNonAmmoniaAcqEnvItem = AcqEnvItems.LastOrDefault(x => x.GasName != StaticGasTypes.Gases[GasEnum.Ammonia]);
                }
            }
        }

        /// <summary>
        /// Uses the exact display name at SelectedIndex; with nothing selected nothing can be
        /// removed. With both ModelX and Gama set, only the base rule applies.
        /// </summary>
        protected override bool CanRemoveAcqEnvItem()
        {
            var canRemoveItem = base.CanRemoveAcqEnvItem();
            if (_isModelX && _isGama)
            {
                return canRemoveItem;
            }
            // On ModelX without Gama, "Methane DRC" cannot be removed.
            if (_isModelX)
            {
                canRemoveItem = canRemoveItem && AcqEnvItems[SelectedIndex].AcqEnvName != "Methane DRC";
            }
            else
            {
                // Otherwise "Ammonia DRC" is protected, and on Gama "Oxygen DRC" is protected as
                // well.
                canRemoveItem = canRemoveItem && AcqEnvItems[SelectedIndex].AcqEnvName != "Ammonia DRC";
                if (_isGama)
                {
                    canRemoveItem = canRemoveItem && AcqEnvItems[SelectedIndex].AcqEnvName != "Oxygen DRC";
                }
            }
            return canRemoveItem;
        }
    }
}
