/*
 * Holds the maintenance reminder list: built-in items come from the maintenance controller,
 * followed by custom items from storage. The list is rebuilt every hour by a dispatcher timer.
 * Custom items are added through a notification dialog, and only a selected custom item can be
 * removed, with each change saved to custom storage and to the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using DRALAREN.PelsaRa.InstrumentPanel.Models;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Windows.Threading;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    internal class MaintenanceViewModel : ViewModel
    {
        private DispatcherTimer _timer;
        private ObservableCollection<MaintenanceItemViewModel> _itemViewModels;
        private MaintenanceItemViewModel _selectedItemViewModel;

        public MaintenanceViewModel()
        {
            AddCommand = new DelegateCommand(Add);
            RemoveCommand = new DelegateCommand(Remove, CanRemove);

            MaintenanceRequest = new InteractionRequest<MaintenanceNotification>();

            _timer = new DispatcherTimer();
            // 3,600,000 milliseconds is one hour.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 3600000);
            _timer.Tick +=
                (sender, e) =>
                {
                    // Each tick builds a new collection with new wrappers and replaces the bound
                    // list, so the UI rebinds to fresh objects.
                    MaintenanceItems = UpdateItems();
                };
            _timer.Start();
        }

        public ObservableCollection<MaintenanceItemViewModel> MaintenanceItems
        {
            get
            {
                // The list is built on first read if the timer has not yet filled it.
                if (_itemViewModels == null)
                {
                    _itemViewModels = UpdateItems();
                }

                return _itemViewModels;
            }
            set
            {
                _itemViewModels = value;

                RaisePropertyChanged(() => MaintenanceItems);
            }
        }

        public MaintenanceItemViewModel SelectedItemViewModel
        {
            get { return _selectedItemViewModel; }
            set
            {
                if (_selectedItemViewModel != value)
                {
                    _selectedItemViewModel = value;
                    RaisePropertyChanged(() => SelectedItemViewModel);
                    // CanRemove depends on the selection, so a new selection re-queries the remove
                    // command.
                    RemoveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public InteractionRequest<MaintenanceNotification> MaintenanceRequest { get; private set; }

        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand RemoveCommand { get; private set; }

        private bool CanRemove()
        {
            // Only custom items can be removed; with no selection, removal is disabled.
            return SelectedItemViewModel == null ? false : SelectedItemViewModel.IsCustom;
        }


        private void Add()
        {
            MaintenanceNotification notification = new MaintenanceNotification
            {
                Title = Resources.AddMaintenanceTitle
            };

            MaintenanceRequest.Raise(notification, (x) =>
            {
                // New items are always custom, start at zero usage with the alert off, and show
                // the full alert value as the time remaining.
                InstrumentMaintenanceItem newItem = new InstrumentMaintenanceItem
                {
                    Component = x.Component,
                    Description = x.Description,
                    Criteria = Resources.MaintenanceCriteriaCalendarTime,
                    AlertValue = x.AlertValue,
                    AlertWarningValue = x.AlertWarningValue,
                    CurrentValue = 0d,
                    Remaining = string.Format("{0} {1}", x.AlertValue, Resources.CustomMaintenanceTimeUnit),
                    AlertStrings = Resources.MaintenanceAlertString,
                    IsAlertOn = false,
                    IsCustom = true,
                    Statistics = InstrumentMaintenanceItemNoStatistics.Instance
                };

                MaintenanceItemViewModel newItemViewModel = new MaintenanceItemViewModel(newItem);

                // The item is saved to storage first and then shown in the list.
                CustomMaintenanceStorage.Instance.AddMaintenance(newItem);

                MaintenanceItems.Add(newItemViewModel);
            });
        }

        private void Remove()
        {
            if (SelectedItemViewModel != null)
            {
                CustomMaintenanceStorage.Instance.RemoveMaintenance(SelectedItemViewModel.Item);

                // The wrapper is removed by reference, so it must be the same object that the list
                // holds.
                MaintenanceItems.Remove(SelectedItemViewModel);
            }
        }

        private ObservableCollection<MaintenanceItemViewModel> UpdateItems()
        {
            ObservableCollection<MaintenanceItemViewModel> maintenanceItems = new ObservableCollection<MaintenanceItemViewModel>();

            // Built-in items come first, followed by custom items from storage.
            foreach (InstrumentMaintenanceItem maintenanceItem in DeviceManager.Instance.MaintenanceController.GetItems())
            {
                maintenanceItems.Add(new MaintenanceItemViewModel(maintenanceItem));
            }

            foreach (InstrumentMaintenanceItem maintenanceItem in CustomMaintenanceStorage.Instance.GetMaintenanceItems())
            {
                maintenanceItems.Add(new MaintenanceItemViewModel(maintenanceItem));
            }

            return maintenanceItems;
        }
    }
}
