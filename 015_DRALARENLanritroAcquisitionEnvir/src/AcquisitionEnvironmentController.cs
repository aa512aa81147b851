/*
 * Drives the acquisition environment editor for one instrument type. The controller builds the
 * view model and view, then loads saved delays and items through SetAcquisitionEnvironmentData, or
 * builds per-instrument defaults through CreateDefaults. It reads the edited state back through
 * GetAcqEnvItemData and the lookup methods. The view receives its DataContext, drag-drop wiring
 * and validation-error tracking on its first Loaded event. The add-environment dialog is opened
 * when the view model raises its request. WriteAuditTrails ends an edit session by committing or
 * discarding the audit entries queued by AuditTrailManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommonControls;
using CommonControls.Gases;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil;
using DRALAREN.Lanritro.AcquisitionEnvironment.Views;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.Lanritro.AcquisitionEnvironment
{
    public class AcquisitionEnvironmentController
    {
        private readonly InstrumentType _instrumentType;
        private readonly bool _isChannelBEnabled;
        private RoutedEventHandler _uiErrorEventRoutedEventHandler;

        [DllImport("ConfigurationFileu", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.LPTStr)]
        internal static extern string GenerateDigest(string sId1, string sId2);

        public AcquisitionEnvironmentView AcquisitionEnvironmentView { get; private set; }
        public AcquisitionEnvironmentViewModel AcquisitionEnvironmentViewModel { get; private set; }

        public AcquisitionEnvironmentController(InstrumentType instrumentType, int numGasChannels)
        {
            _instrumentType = instrumentType;

            // More than one gas channel enables channel B. This flag also decides whether loaded
            // items keep channel B and whether CreateDefaults adds Methane DRC.
            _isChannelBEnabled = numGasChannels > 1;

            // The two flags passed here are true for QQQ or QQQplus, and for SQplus or QQQplus,
            // respectively.
            AcquisitionEnvironmentViewModel = new AcquisitionEnvironmentViewModel(numGasChannels,
                (instrumentType == InstrumentType.I_SeriesQQQ) || (instrumentType == InstrumentType.I_SeriesQQQplus),
                ((instrumentType == InstrumentType.I_SeriesSQplus) || (instrumentType == InstrumentType.I_SeriesQQQplus)));
            // The view model raises this request to add an environment, and the controller answers
            // it by showing the add dialog.
            AcquisitionEnvironmentViewModel.AddAcqEnvItemRequest.Raised += AnswerAddAcqEnvItemRequest;

            AcquisitionEnvironmentView = new AcquisitionEnvironmentView();
            // Binding the view to the view model is deferred until the view's Loaded event.
            AcquisitionEnvironmentView.Loaded += AcquisitionEnvironmentViewOnLoaded;
        }

        public IEnumerable<string> AcqEnvsWithDefaultPerformanceChecks
        {
            get
            {
                // SQ lists only Standard, QQQ and QQQplus add Helium KED, and Q and SQplus also
                // add Ammonia DRC. Any other type gets an empty list.
                switch (_instrumentType)
                {
                    case InstrumentType.I_SeriesSQ:
                        return new List<string> { "Standard" };
                    case InstrumentType.I_SeriesQQQ:
                    case InstrumentType.I_SeriesQQQplus:
                        return new List<string> { "Standard", "Helium KED" };
                    case InstrumentType.I_SeriesQ:
                    case InstrumentType.I_SeriesSQplus:
                        return new List<string> { "Standard", "Helium KED", "Ammonia DRC" };
                    default:
                        return new List<string>();
                }
            }
        }

        public string DefaultDrcAcqEnv { get { return "Ammonia DRC"; } }
        public string DefaultKedAcqEnv { get { return "Helium KED"; } }

        public void SetAcquisitionEnvironmentData(int pressurizeDelay, int exhaustDelay, int channelDelay,
            List<AcqEnvItemModel> acqEnvItems, AcqEnvTypeList acqEnvTypeList)
        {
            // SQ instruments keep the view model as constructed, so none of the delays, items or
            // the type list is applied.
            if (_instrumentType == InstrumentType.I_SeriesSQ)
                return;

            AcquisitionEnvironmentViewModel.PressurizeDelay = pressurizeDelay;
            AcquisitionEnvironmentViewModel.ExhaustDelay = exhaustDelay;
            AcquisitionEnvironmentViewModel.ChannelDelay = channelDelay;

            // An empty item list is treated as a new configuration. CreateDefaults then overwrites
            // the delays just set with 60 each and builds the instrument's default items.
            if (acqEnvItems.Count > 0)
            {
                AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.ClearLists();
                foreach (var item in acqEnvItems)
                {
                    // Channel C is only supported on one instrument type and channel B only with two gas channels;
                    // otherwise the item is put in the no channel list.
                    if ((_instrumentType != InstrumentType.I_SeriesSQplus && item.Channel == ChannelEnum.ChannelC)
                        || (!_isChannelBEnabled && item.Channel == ChannelEnum.ChannelB))
                    {
                        // The caller's item object is changed in place, so it also shows NoChannel
                        // in the list that was passed in.
                        item.Channel = ChannelEnum.NoChannel;
                    }

                    AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(item);
                }

                // Makes sure a Standard item exists even when the loaded list lacks one.
                AddDefaultStandard();
            }
            else
            {
                CreateDefaults();
            }

            // Assigned in both branches, after the items are placed.
            AcquisitionEnvironmentViewModel.AcqEnvTypeList = acqEnvTypeList;
        }

        public AcqEnvItemModel GetAcqEnvItem(int acqEnvId)
        {
            // Returns null when no configured item has that id. The name overload below works the
            // same way, with the first match winning.
            return AcquisitionEnvironmentViewModel.ConfiguredAcqEnvItems
                .FirstOrDefault(acqEnvItem => acqEnvItem.AcqEnvId == acqEnvId);
        }

        public AcqEnvItemModel GetAcqEnvItem(string acqName)
        {
            return AcquisitionEnvironmentViewModel.ConfiguredAcqEnvItems
                .FirstOrDefault(acqEnvItem => acqEnvItem.AcqName == acqName);
        }

        public AcqEnvItemData GetAcqEnvItemData
        {
            get { 
                
                // Bundles the current delays, configured items and type list, the same pieces
                // SetAcquisitionEnvironmentData accepts.
                return new AcqEnvItemData()
                {
                    PressurizeDelay = AcquisitionEnvironmentViewModel.PressurizeDelay,
                    ExhaustDelay = AcquisitionEnvironmentViewModel.ExhaustDelay,
                    ChannelDelay = AcquisitionEnvironmentViewModel.ChannelDelay,
                    AcqEnvItems = AcquisitionEnvironmentViewModel.ConfiguredAcqEnvItems,
                    AcqEnvTypeList = AcquisitionEnvironmentViewModel.AcqEnvTypeList
                    };
            }
        }

        public void CreateDefaults()
        {
            AcquisitionEnvironmentViewModel.PressurizeDelay = 60;
            AcquisitionEnvironmentViewModel.ExhaustDelay = 60;
            AcquisitionEnvironmentViewModel.ChannelDelay = 60;

            // Standard is added first on every instrument. The ids below match the default
            // AcqEnvTypeList: 1 Ammonia, 2 Helium, 3 Methane and 4 Oxygen.
            AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.ClearLists();
            AddDefaultStandard();

            // Q gets Ammonia DRC on channel A and Helium KED on B. QQQ and QQQplus get Helium KED
            // on A and, with two gas channels, Methane DRC on B. SQplus gets the Q set plus Oxygen
            // DRC on C. SQ and any other type keep only Standard.
            if (_instrumentType == InstrumentType.I_SeriesQ)
                SetupDefaultAcqEnvItems();
            else if ((_instrumentType == InstrumentType.I_SeriesQQQ) || (_instrumentType == InstrumentType.I_SeriesQQQplus))
            {
                AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                    new AcqEnvItemModel(2, "Helium KED", StaticGasTypes.Gases[GasEnum.Helium], ChannelEnum.ChannelA, Mode.KED, 5, 15));

                if (_isChannelBEnabled)
                {
                    AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                        new AcqEnvItemModel(3, "Methane DRC", StaticGasTypes.Gases[GasEnum.Methane], ChannelEnum.ChannelB, Mode.DRC, null, 15, 0, 0.45));
                }
            }
            else if (_instrumentType == InstrumentType.I_SeriesSQplus)
            {
                SetupDefaultAcqEnvItems();
                AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                    new AcqEnvItemModel(4, "Oxygen DRC", StaticGasTypes.Gases[GasEnum.Oxygen], ChannelEnum.ChannelC, Mode.DRC, 0, 15, 0, 0.45));
            }
        }

        private void AddDefaultStandard()
        {
            // Checked by name, so calling this after loading items never creates a second
            // Standard.
            if (!AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.Contains("Standard"))
            {
                AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                    new AcqEnvItemModel(0, // Id doesn't matter much since id of zero is reserved for standard and cannot be changed
                    "Standard",
                    StaticGasTypes.Gases[GasEnum.NoGas],
                    ChannelEnum.NoChannel,
                    Mode.NoGas));
            }

        }

        private void SetupDefaultAcqEnvItems()
        {
            AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                new AcqEnvItemModel(1, "Ammonia DRC", StaticGasTypes.Gases[GasEnum.Ammonia], ChannelEnum.ChannelA, Mode.DRC, null, 15, 0, 0.45));
            AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AddAcqEnvItem(
                new AcqEnvItemModel(2, "Helium KED", StaticGasTypes.Gases[GasEnum.Helium], ChannelEnum.ChannelB, Mode.KED, 5, 15));
        }

        private void AcquisitionEnvironmentViewOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can fire again each time the view is shown. The null DataContext check makes
            // this wiring run once, so the drop and error handlers are not subscribed twice.
            if (AcquisitionEnvironmentView.DataContext == null)
            {
                AcquisitionEnvironmentView.DataContext = AcquisitionEnvironmentViewModel;

                // Each list's drag-drop manager forwards drops to the matching DRC, KED or
                // standard list view model.
                AcquisitionEnvironmentView.DrcListViewDragDropManager.ProcessDrop +=
                    AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.DrcAcqEnvListViewModel.ProcessDrop;
                AcquisitionEnvironmentView.KedListViewDragDropManager.ProcessDrop +=
                    AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.KedAcqEnvListViewModel.ProcessDrop;
                AcquisitionEnvironmentView.StdListViewDragDropManager.ProcessDrop +=
                    AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.StdAcqEnvListViewModel.ProcessDrop;

                _uiErrorEventRoutedEventHandler = ExceptionValidationErrorHandler;
                // Passing true also delivers validation errors that inner elements have already
                // marked as handled.
                AcquisitionEnvironmentView.AddHandler(Validation.ErrorEvent, _uiErrorEventRoutedEventHandler, true);
            }
        }

        /// <summary>
        /// Asks for the new environment in the add dialog, owned by the window that shows the editor.
        /// </summary>
        private void AnswerAddAcqEnvItemRequest(object sender, InteractionRequestedEventArgs e)
        {
            var request = (AddAcqEnvNotification)e.Context;
            var dialog = new AddAcqEnvView(request.AcqEnvNames, request.IsModelX, request.Mode) { Owner = Window.GetWindow(AcquisitionEnvironmentView) };
            // ShowDialog returns a nullable bool, and only true counts. A cancelled or closed
            // dialog leaves the request unanswered here.
            if (dialog.ShowDialog() == true)
                dialog.AddAcqEnvViewModel.Answer(request, e.Callback);
        }

        private void ExceptionValidationErrorHandler(object sender, RoutedEventArgs e)
        {
            // The handler is registered for Validation.ErrorEvent, whose arguments are
            // ValidationErrorEventArgs.
            var validationErrorEventArgs = (ValidationErrorEventArgs)e;

            // Only errors from ExceptionValidationRule are tracked, meaning exceptions thrown
            // while a binding updated its source. Errors from other rules are ignored.
            if (validationErrorEventArgs.Error.RuleInError is ExceptionValidationRule)
            {
                var bindingExpression = (BindingExpression)validationErrorEventArgs.Error.BindingInError;
                // The bound object may be the top-level view model or an item view model, and both
                // are handled as UiExceptionViewModel. Bindings to any other object are ignored.
                UiExceptionViewModel uiError = bindingExpression.DataItem as AcquisitionEnvironmentViewModel;
                if (uiError == null)
                    uiError = bindingExpression.DataItem as AcqEnvItemViewModel;
                if (uiError == null)
                    return;

                // The binding path is the key for the error, so the Added and Removed
                // notifications for the same property pair up.
                var path = bindingExpression.ParentBinding.Path.Path;

                if (validationErrorEventArgs.Action == ValidationErrorEventAction.Added)
                {
                    uiError.AddUiException(path);
                }
                else if (validationErrorEventArgs.Action == ValidationErrorEventAction.Removed)
                {
                    uiError.RemoveUiException(path);
                }
                else
                {
                    throw new System.ArgumentOutOfRangeException("Action", validationErrorEventArgs.Action, "Action value was not programmed.");
                }
            }
        }

        /// <summary>
        /// Sets the flow delays on linked ACQ Envs
        /// </summary>
        /// <param name="delay"></param>
        public void SetFlowDelays(int delay)
        {
            // Set the delays in the linked ACQ Envs
            foreach (var item in AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AllAcqEnvItems)
            {
                // Only items assigned to a gas channel take the delay. Items with no channel keep
                // their own delay.
                if (item.Channel != ChannelEnum.NoChannel)
                    item.Delay = delay;
            }
        }

        public void SetFlowDelay(string gasName, int delay)
        {
            foreach (var item in AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AllAcqEnvItems)
            {
                // Matches on the environment name, and only the first matching item is updated.
                if (item.AcqEnvName == gasName)
                {
                    item.Delay = delay;
                    break;
                }
            }
        }

        public bool HasErrors
        {
            get
            {
                // True if either data validation errors or UI conversion errors are pending.
                return (    AcquisitionEnvironmentViewModel.HasDataError
                            || AcquisitionEnvironmentViewModel.HasUiError);
            }
        }

        public void EnableUi(bool enable)
        {
            AcquisitionEnvironmentViewModel.AcqEnvEnableLogic.UiEnabled = enable;
        }

        public bool IsAcqEnvItemLinked(string acvEnvName)
        {
            foreach (var item in AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AllAcqEnvItems)
            {
                if (item.AcqEnvName == acvEnvName)
                    return item.AcqEnvItemModel.DacsLinked;
            }
            return true; // If Acq name wasn't found just return true since you can use any Acq for tuning only
        }

        public bool HasAcqEnvItemDefaultQid(string acvEnvName)
        {
            foreach (var item in AcquisitionEnvironmentViewModel.AcqEnvListsViewModel.AllAcqEnvItems)
            {
                if (item.AcqEnvName == acvEnvName)
                    return item.AcqEnvItemModel.DefaultQid;
            }
            return true; // If Acq name wasn't found just return true since you can use any Acq for tuning only
        }

        public static bool IsFlexMode()
        {
            return true;
        }
        public void WriteAuditTrails(bool writeToAuditTrails)
        {
            // True commits the queued audit entries through Save and false discards them through
            // Quit. Neither call has an effect when security is disabled.
            if (writeToAuditTrails)
                AuditTrailManager.Instance.Save();
            else
                AuditTrailManager.Instance.Quit();
        }

        public void ForceUpdates()
        {
            // Delegates to the view's ForceCleanup.
            AcquisitionEnvironmentView.ForceCleanup();
        }
    }
}
