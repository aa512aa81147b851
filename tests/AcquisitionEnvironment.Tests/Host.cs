using System.Collections.Generic;
using CommonControls.Gases;
using DRALAREN.Lanritro.AcquisitionEnvironment;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using DRALAREN.PelsaRa.Utility;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace AcquisitionEnvironment.Tests
{
    /// <summary>
    /// The view model as AcquisitionEnvironmentController builds and loads it (the controller
    /// itself holds WPF types that Mono cannot load), its confirmations answered Yes or No and its add
    /// request through the add dialog's view model, as the controller's views answer them.
    /// </summary>
    internal class Host
    {
        public readonly AcquisitionEnvironmentViewModel ViewModel;
        public bool Confirm = true;
        public int Confirmations;

        public Host(int numGasChannels, bool isModelX, bool isGama, params AcqEnvItemModel[] items)
        {
            ViewModel = new AcquisitionEnvironmentViewModel(numGasChannels, isModelX, isGama);
            ViewModel.PressurizeDelay = 60;
            ViewModel.ExhaustDelay = 60;
            ViewModel.ChannelDelay = 60;
            ViewModel.AcqEnvListsViewModel.ClearLists();
            foreach (var item in items)
                ViewModel.AcqEnvListsViewModel.AddAcqEnvItem(item);
            ViewModel.AcqEnvTypeList = new AcqEnvTypeList();
            foreach (var list in ViewModel.AcqEnvListsViewModel.AcqEnvLists.Values)
                list.ConfirmationRequest.Raised += (s, e) =>
                {
                    Confirmations++;
                    ((Confirmation)e.Context).Confirmed = Confirm;
                    e.Callback();
                };
        }

        /// <summary>The four environments of a Q instrument with two gas channels.</summary>
        public static Host Q()
        {
            return new Host(2, false, false,
                new AcqEnvItemModel(0, "Standard", Gas(GasEnum.NoGas), ChannelEnum.NoChannel, Mode.NoGas),
                new AcqEnvItemModel(1, "Ammonia DRC", Gas(GasEnum.Ammonia), ChannelEnum.ChannelA, Mode.DRC, null, 15, 0, 0.45),
                new AcqEnvItemModel(2, "Helium KED", Gas(GasEnum.Helium), ChannelEnum.ChannelB, Mode.KED, 5, 15));
        }

        public static string Gas(GasEnum gas)
        {
            return StaticGasTypes.Gases[gas];
        }

        public AcqEnvListViewModel List(Mode mode)
        {
            return ViewModel.AcqEnvListsViewModel.AcqEnvLists[mode];
        }

        public AcqEnvItemViewModel Item(string name)
        {
            return ViewModel.AcqEnvListsViewModel.AllAcqEnvItems[name];
        }

        public void Select(Mode mode, string name)
        {
            List(mode).SelectedIndex = List(mode).AcqEnvItems.IndexOf(List(mode).AcqEnvItems[name]);
        }

        /// <summary>
        /// Answers the add request as the controller's dialog does: the dialog's view model gets the
        /// request's names and mode, the user picks a gas and options and presses OK, which the
        /// dialog takes only while it enables OK. Returns the name the dialog composed.
        /// </summary>
        public string Add(Mode mode, string gas, bool dacsUnlinked = false, bool customQid = false)
        {
            string composed = null;
            System.EventHandler<InteractionRequestedEventArgs> answer = (s, e) =>
            {
                var request = (AddAcqEnvNotification)e.Context;
                var dialog = new AddAcqEnvViewModel(request.AcqEnvNames, request.IsModelX, request.Mode);
                if (gas != null)
                    dialog.SelectedGas = gas;
                dialog.DacsUnlinked |= dacsUnlinked;
                dialog.CustomQid |= customQid;
                composed = dialog.AcqEnvName;
                dialog.Answer(request, e.Callback);
            };
            ViewModel.AddAcqEnvItemRequest.Raised += answer;
            List(mode).AddAcqEnvItemCommand.Execute(List(mode));
            ViewModel.AddAcqEnvItemRequest.Raised -= answer;
            return composed;
        }

        public List<string> Names(Mode mode)
        {
            var names = new List<string>();
            foreach (var item in List(mode).AcqEnvItems)
                names.Add(item.AcqEnvName);
            return names;
        }
    }
}
