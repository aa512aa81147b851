/*
 * Shows instrument conditions in the grid with one column per condition name and one cell per
 * mode, and ties those cells to the statistics selection. Each name and mode pair gets a single
 * ConditionPresentationInfo whose PresentationInfo is shared by that pair's cells in every
 * performance check row, so showing, hiding or highlighting it affects all rows at once. Choosing
 * a mode hides the other modes' cells and drops their statistics items; clicking a column adds or
 * removes statistics items, and the statistics collection's change events then set the shared
 * selection state. A command also applies the active check's conditions to a condition file.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using CommonControls;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.Controls;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using DRALAREN.PelsaRa.LogBook.Properties;
using DRALAREN.PelsaRa.LogBook.Utility;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Presentation state for one condition name in one mode; the list keeps one per pair, which
    /// the lookups with Single rely on.
    /// </summary>
    internal class ConditionPresentationInfo
    {
        public ConditionPresentationInfo()
        {
            PresentationInfo = new PresentationInfo() { Visible = true };
        }
        public string Name { get; set; }

        public ConditionModes Mode { get; set; }

        public PresentationInfo PresentationInfo { get; private set; }

        public string test_method { get; set; }
    }

    public class LogBookInstrumentParamsConditionsViewModel : DynamicColumnsViewModel
    {
        private DisplayValueItem _selectedMode;
        /// <summary>
        /// Only AddConditionModeViewModel adds entries, and no code here removes any.
        /// </summary>
        private readonly List<ConditionPresentationInfo> _conditionPresentionInfos = new List<ConditionPresentationInfo>();

        static LogBookInstrumentParamsConditionsViewModel()
        {
            // Built once per process; positions matter because SyncToDefaultConditionMode picks
            // entries by index: 0 StdMode, 1 KedMode, 2 DrcMode.
            Modes = new List<DisplayValueItem>
            {
                new DisplayValueItem(ConditionModesEnumUtil.GetDisplayName(ConditionModes.StdMode), ConditionModes.StdMode),
                new DisplayValueItem(ConditionModesEnumUtil.GetDisplayName(ConditionModes.KedMode), ConditionModes.KedMode)
            };

            // The DrcMode entry is added only when IsGamaX is false, leaving two entries
            // otherwise.
            if (!SystemInfo.Instance.IsGamaX)
            {
                Modes.Add(new DisplayValueItem(ConditionModesEnumUtil.GetDisplayName(ConditionModes.DrcMode), ConditionModes.DrcMode));
            }
        }

        public LogBookInstrumentParamsConditionsViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel)
        {            
            // The base constructor has already built the columns; cells and presentation infos are
            // created here before the mode is chosen, so the SelectedMode setter can apply
            // visibility to them. While _selectedMode is still null, new infos keep Visible true.
            AddConditionModeViewModel(PerformanceChecksView.Cast<PerformanceCheckViewModel>());
            // Setting SelectedMode here runs ResetConditionModeVisibilityAndSelection over all the
            // infos just created.
            SyncToDefaultConditionMode();
            
            SaveConditionToFile = new DelegateCommand(OnSaveConditionFileToFile);
            ApplyTargetSelectRequest = new InteractionRequest<ApplyTargetSelectNotification>();
        }

        public static List<DisplayValueItem> Modes { get; private set; }

        /// <summary>
        /// Picks the starting mode from the section's mode view model by list position: Lab gives
        /// Modes[0], Ked Modes[1], Drc Modes[2], anything else Modes[0]. With no mode view model,
        /// SelectedMode stays null and every cell stays visible.
        /// </summary>
        private void SyncToDefaultConditionMode()
        {
            if (ModeViewModel == null)
            {
                return;
            }

            switch (ModeViewModel.Mode)
            {
                case PerformanceCheckMode.Lab:
                    SelectedMode = Modes[0];
                    break;
                case PerformanceCheckMode.Ked:
                    SelectedMode = Modes[1];
                    break;
                case PerformanceCheckMode.Drc:
                    SelectedMode = Modes[2];
                    break;
                default:
                    SelectedMode = Modes[0];
                    break;
            }
        }

        public DisplayValueItem SelectedMode
        {
            get { return _selectedMode; }
            set
            {
                // Reference comparison: only a different item triggers the reset, and the reset
                // finishes before listeners hear of the change.
                if(_selectedMode != value)
                {
                    _selectedMode = value;
                    ResetConditionModeVisibilityAndSelection();
                    RaisePropertyChanged(() => SelectedMode);
                }
            }
        }

       /// <summary>
       /// Evaluated lazily on each enumeration, so it reflects the IsSelected flags at that moment;
       /// yields one pair per selected name and mode.
       /// </summary>
       public IEnumerable<KeyValuePair<string, ConditionModes>> SelectedConditionModes
       {
           get
           {
               return (from conditions in _conditionPresentionInfos where conditions.PresentationInfo.IsSelected 
                       select new KeyValuePair<string, ConditionModes>(conditions.Name, conditions.Mode));
           }
       }


       public InteractionRequest<ApplyTargetSelectNotification> ApplyTargetSelectRequest { get; private set; }

        public ICommand SaveConditionToFile
        {
            get;
            private set;
        }

        /// <summary>
        /// For a single mode, every info of another mode is hidden and its statistics item, if any,
        /// is removed, so no hidden cell stays selected. Example: switching to KedMode leaves
        /// KedMode cells visible and removes StdMode and DrcMode items. AllModes only makes
        /// everything visible and removes nothing; a null selection does nothing.
        /// </summary>
        private void ResetConditionModeVisibilityAndSelection()
        {            
            if (_selectedMode != null)
            {
                ConditionModes conditionMode = (ConditionModes)_selectedMode.Value;

                if (conditionMode == ConditionModes.AllModes)
                {
                    foreach (ConditionPresentationInfo info in _conditionPresentionInfos)
                    {                            
                        info.PresentationInfo.Visible = true;                        
                    }
                }
                else
                {
                    foreach (ConditionPresentationInfo info in _conditionPresentionInfos)
                    {
                        if (info.Mode == conditionMode)
                        {
                            info.PresentationInfo.Visible = true;
                        }
                        else
                        {
                            info.PresentationInfo.Visible = false;
                            TryRemoveItemFromStatistics(info.Name, info.Mode);
                        }                        

                    }
                }
            }            
        }

        /// <summary>
        /// Sets visibility for one newly created info to match the current mode; unlike the reset
        /// it removes no statistics items, since a new info has none. With no mode selected the
        /// info keeps its current Visible value.
        /// </summary>
        private void UpdateConditionModeVisibility(ConditionPresentationInfo info)
        {            
            if(_selectedMode != null)
            {
                ConditionModes conditionMode = (ConditionModes)_selectedMode.Value;

                if (conditionMode == ConditionModes.AllModes)
                {
                    info.PresentationInfo.Visible = true;
                    return;
                }

                info.PresentationInfo.Visible = conditionMode == info.Mode;                
            }            
        }

        /// <summary>
        /// Needs an active performance check. The user picks a .dac target, starting in the
        /// optimize folder, and the callback applies the active check's conditions.
        /// </summary>
        private void OnSaveConditionFileToFile()
        {
            if (SectionViewModel.ActivePerformanceCheck == null)
            {
                return;
            }

            ApplyTargetSelectRequest.Raise(new ApplyTargetSelectNotification()
            {
                Title = Resources.ApplyConditionToFileTitle,
                TargetExtension = "dac",
                DefaultTargetFolder = SystemInfo.Instance.OptimizeFolder
            },
            result =>
            {
                // For an existing file the file is loaded first and a failed load stops here; the
                // last argument below is true only when the target is not an existing file.
                if (result.TargetType == ApplyTargetType.ExistingTargetFile &&
                    !InstrumentParameterManager.Instance.LoadConditionFile(result.TargetFileName))
                {
                    return;
                }

                InstrumentParameterManager.Instance.ApplyConditionFromPerformanceCheck(
                    SectionViewModel.ActivePerformanceCheck.PerformanceCheck,
                    result.TargetType != ApplyTargetType.ExistingTargetFile);
            });
        }

        /// <summary>
        /// Takes unit and display name from the first check that has this condition, so the name
        /// must exist in some check in the view or First throws. Title example: display name D,
        /// short mode tag T and unit U give "D [T] (U)".
        /// </summary>
        private void AddItemToStatistics(string conditionName, ConditionModes mode)
        {
            var condition = PerformanceChecksView.Cast<PerformanceCheckViewModel>()
                .Select(x => x.PerformanceCheck)
                .First(x => x.Conditions.ContainsName(conditionName))
                .Conditions[conditionName];

            SectionViewModel.StatisticsViewModel.AddItem(new SelectionItem(SectionViewModel.StatisticsViewModel,
                new ConditionParameterValueChooser(conditionName, mode))
                                                             {                                                                 
                                                                 Unit = condition.Unit,
                                                                 Title = string.Format("{0} [{1}] ({2})", 
                                                                        condition.DisplayName, mode.GetShortDisplayName(), condition.Unit),
                                                                 Column = Columns.Single(x => x.Name == conditionName),
                                                                 Tag = SectionViewModel.Method,
                                                             });
        }

        /// <summary>
        /// Removes at most one item: the first whose chooser is a ConditionParameterValueChooser
        /// with this name and mode. Returns whether one was found; callers here ignore the result.
        /// </summary>
        private bool TryRemoveItemFromStatistics(string parameterName, ConditionModes mode)
        {
            var selItem = SectionViewModel.StatisticsViewModel.SelectedItems
                .FirstOrDefault(x => x.ValueChooser is ConditionParameterValueChooser &&
                                     ((ConditionParameterValueChooser) x.ValueChooser).ConditionName == parameterName &&
                                     ((ConditionParameterValueChooser) x.ValueChooser).Mode == mode);
            if (selItem != null)
            {
                SectionViewModel.StatisticsViewModel.RemoveItem(selItem);
                return true;
            }

            return false;
        }

        /// <summary>
        /// After the base rebuilds the columns, only added checks get cells here; removed checks
        /// are not processed.
        /// </summary>
        protected override void PerformanceChecksView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.PerformanceChecksView_CollectionChanged(sender, e);

            if (e.NewItems != null)
            {
                AddConditionModeViewModel(e.NewItems.Cast<PerformanceCheckViewModel>());
            }
        }

        /// <summary>
        /// One column per distinct condition name across all checks, compared by name only; the
        /// header comes from the first occurrence's DisplayName. ValuePath binds the cell to the
        /// row's Conditions entry of that name.
        /// </summary>
        protected override void UpdateColumns()
        {           
            CollectionSynchronizer<Condition, GridColumnDefinition>.Sync(
                PerformanceChecksView.Cast<PerformanceCheckViewModel>()
                .Select(x => x.PerformanceCheck)
                .SelectMany(x => x.Conditions)
                .Distinct(new FuncEqualityComparer<Condition>((x, y) => x.Name == y.Name))
                .ToList(),
                Columns,
                (condition, column) => condition.Name == column.Name,
                condition => new GridColumnDefinition()
                                 {
                                     Name = condition.Name,
                                     Header = condition.DisplayName,
                                     ValuePath = "Conditions[" + condition.Name + "]",
                                     CustomizeCellStyle = true,
                                 },
                null);
         }

        protected override void ColumnSelected(ColumnSelectedEventArgs e)
        {
            // Names without presentation infos are dropped; the query is lazy and is enumerated
            // once by the loop below.
            var newSelectedColumns = e.SelectedColumnNames.Where(x => _conditionPresentionInfos.Any(y => y.Name == x));
           
            // With no mode selected, clicks act as if AllModes were chosen.
            var selectedMode = SelectedMode != null ? (ConditionModes)SelectedMode.Value : ConditionModes.AllModes;

            List<Tuple<string, ConditionModes>> addList = new List<Tuple<string, ConditionModes>>();
            List<Tuple<string,ConditionModes>> removeList = new List<Tuple<string,ConditionModes>>();
            foreach (var selectedColumnName in newSelectedColumns)
            {
                // In AllModes a click toggles the whole condition: if any of its modes is selected
                // all modes are queued for removal, else all are queued for addition. Example:
                // with only StdMode of a three-mode condition selected, the click queues three
                // removals; removing the unselected ones just finds nothing.
                if (selectedMode == ConditionModes.AllModes)
                {
                    var conditionPresentation = _conditionPresentionInfos.Where(x => x.Name == selectedColumnName);

                    var anySelected = conditionPresentation.Any(x => x.PresentationInfo.IsSelected);
                    foreach (var information in conditionPresentation)
                    {
                        if (anySelected)
                        {
                            removeList.Add(Tuple.Create(information.Name, information.Mode));
                        }
                        else
                        {
                            addList.Add(Tuple.Create(information.Name, information.Mode));
                        }                        
                    }

                    continue;
                }

                // With a single mode the click toggles only that pair's selection.
                var info = _conditionPresentionInfos.First(x => x.Name == selectedColumnName && x.Mode == selectedMode);
                if(info.PresentationInfo.IsSelected)
                {
                    removeList.Add(Tuple.Create(info.Name, info.Mode));
                }
                else
                {
                    addList.Add(Tuple.Create(info.Name, info.Mode));
                }
            }

            // The net change is checked once for the whole click, so either every queued change
            // happens or none; e.g. 2 adds and 1 removal ask CanAdd(1). Removals run first,
            // matching the net count that CanAdd approved.
            if (SectionViewModel.StatisticsViewModel.CanAdd(addList.Count - removeList.Count))
            {                
                removeList.ForEach(x => TryRemoveItemFromStatistics(x.Item1, x.Item2));
                addList.ForEach(x => AddItemToStatistics(x.Item1, x.Item2));
            }
        }

        /// <summary>
        /// Replaces the base handler without calling it, so SelectedColumns is not updated here;
        /// instead the shared PresentationInfo of each pair is marked. Items whose Tag is not this
        /// section's method, or whose chooser is not a condition chooser, are ignored.
        /// </summary>
        protected override void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {           
            if (e.NewItems != null)
            {
                foreach (var selectionItem in e.NewItems.Cast<SelectionItem>().Where(x => (string)x.Tag == SectionViewModel.Method))
                {
                    var conditionChooser = selectionItem.ValueChooser as ConditionParameterValueChooser;
                    if (conditionChooser != null)
                    {
                        // Single requires exactly one info per pair, which
                        // AddConditionModeViewModel keeps by reusing existing pairs.
                        var match = _conditionPresentionInfos.Single(x => x.Name == conditionChooser.ConditionName && x.Mode == conditionChooser.Mode);
                        match.PresentationInfo.IsSelected = true;
                        // The highlight uses the statistics item's brush, and because the info is
                        // shared it shows in every row.
                        match.PresentationInfo.BorderBrush = selectionItem.Brush;
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (var selectionItem in e.OldItems.Cast<SelectionItem>().Where(x => (string)x.Tag == SectionViewModel.Method))
                {
                    var conditionChooser = selectionItem.ValueChooser as ConditionParameterValueChooser;
                    if (conditionChooser != null)
                    {
                        var match = _conditionPresentionInfos.Single(x => x.Name == conditionChooser.ConditionName && x.Mode == conditionChooser.Mode);
                        match.PresentationInfo.IsSelected = false;
                        // Removing an item clears both the flag and the highlight.
                        match.PresentationInfo.BorderBrush = null;
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds each check's Conditions from scratch. Each condition's Value array gives one
        /// cell per index, and index i is taken as the mode with numeric value i. Example: a
        /// condition with three values gets cells for modes 0, 1 and 2, each reusing the info for
        /// that name and mode if one exists, so cells in different checks share state.
        /// </summary>
        private void AddConditionModeViewModel(IEnumerable<PerformanceCheckViewModel> viewModels)
        {            
            foreach (var vm in viewModels)
            {
                vm.Conditions = new NamedObjectCollection<ConditionViewModel>();
                foreach (var condition in vm.PerformanceCheck.Conditions)
                {
                    var conModel = new ConditionViewModel() { Name = condition.Name, Unit = condition.Unit };
                    conModel.ConditionModes = new ConditionModeViewModel[condition.Value.Length];

                    for (int i = 0; i < condition.Value.Length; ++i)
                    {
                        var info = _conditionPresentionInfos.FirstOrDefault(x => x.Name == condition.Name && (int)x.Mode == i);
                        if(info == null)
                        {
                            info = new ConditionPresentationInfo() { Name = condition.Name, Mode = (ConditionModes)i, test_method = SectionViewModel.Method };                            
                            _conditionPresentionInfos.Add(info);
                            // A new info takes the current mode's visibility at once, since the
                            // reset on mode change covers only infos that existed then.
                            UpdateConditionModeVisibility(info);
                        }                        
                        conModel.ConditionModes[i] = new ConditionModeViewModel(condition.Value[i], info.PresentationInfo);
                    }

                    vm.Conditions.Add(conModel);
                }
            }
        }
    }
}
