/*
 * Keeps one observable list of status items. It joins the system status controller's items with
 * one entry for each due and each reminding custom maintenance item, controller items first. The
 * list is rebuilt whenever either source raises its change event. Each rebuild reuses the same
 * collection and updates it in place, so bindings to Items keep working.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using CommonControls.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.SystemStatus
{
    internal sealed class SystemStatusViewModel : ViewModel
    {
        private ObservableCollection<SystemStatusItem> _items;

        public SystemStatusViewModel()
        {
            // The controller's event is marshalled through the dispatcher captured when the view
            // model was made, because Items is bound to the view and should only change on that
            // thread.
            DeviceManager.Instance.SystemStatusController.StatusChanged += (sender, e) => 
                Dispatcher.CheckAccessAndInvoke(UpdateItems);

            Models.CustomMaintenanceStorage.StatusChanged += (sender, e) => UpdateItems();

            UpdateItems();
        }

        public ObservableCollection<SystemStatusItem> Items
        {
            get { return _items; }
            set
            {
                // The notification fires only when a different collection instance is assigned,
                // which happens just once: the first time UpdateItems creates the list.
                if (!ReferenceEquals(_items, value))
                {
                    _items = value;
                    RaisePropertyChanged(() => Items);
                }
            }
        }

        private void UpdateItems()
        {
            // On the constructor's first call, Items is still null, so the collection is created
            // here.
            if (Items == null)
            {
                Items = new ObservableCollection<SystemStatusItem>();
            }

            // Get the list from the SystemStatus controller, might be not so usefull, but could extend the system to have other kind of messages 

            System.Func<InstrumentControl.Maintenance.InstrumentMaintenanceItem, string, SystemStatusItem> createItem =
                (item, name) => new SystemStatusItem()
                                    {
                                        ShortMessage = string.Format("{0} {1}", name, item.Component),
                                        LongMessage = "",
                                        Time = System.DateTime.Now
                                    };

            //maintenance items
            var maintenanceItems = Models.CustomMaintenanceStorage.Instance.GetDueMaintenanceItems()
                            .Select(x => createItem(x, Properties.Resources.CustomDueMaintenance)).Concat(
                Models.CustomMaintenanceStorage.Instance.GetRemindingMaintenanceItems()
                            .Select(x => createItem(x, Properties.Resources.CustomRemindingMaintenance)));

            //combine items
            var allItems = DeviceManager.Instance.SystemStatusController.Items.Concat(maintenanceItems);

            // Items are overwritten by position, new items are appended, and any surplus is cut
            // from the end. Example: 5 old items and 3 new ones give 3 replacements and 2
            // removals, never a full reset. Maintenance entries get the current time on every
            // rebuild.
            int i = 0;
            foreach (var item in allItems)
            {
                if (Items.Count > i)
                    Items[i] = item;
                else
                    Items.Add(item);
                i++;
            }

            while (Items.Count > i)
            {
                Items.RemoveAt(Items.Count - 1);
            }
        }
    }
}
