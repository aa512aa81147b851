/*
 * Groups the three per-mode lists of acquisition environment items (Std, Ked, Drc) behind one
 * Mode-keyed view model, caps their combined size at nine, and keeps gas channels consistent
 * across them. The constructor subscribes to each list's item collection and its own property
 * changes. Items added to any list get this class subscribed to their PropertyChanged, and removed
 * items get unsubscribed. A Delay change on an item raises OnDelayChanged. A Channel change
 * realigns channels over all items, re-sorts the Drc list and raises GasChannelChanged.
 * AllAcqEnvItems is rebuilt on each access and feeds the channel lookup, the error check and the
 * name search.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CommonControls.Gases;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

// ReSharper disable RedundantNameQualifier
namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class AcqEnvListsViewModel : CommonControls.ObservableModel
    {
        #region Class Variables

        public delegate void DelayChanged();

        /// <summary>
        /// Filled once in the constructor with exactly the Drc, Ked and Std keys, and every indexer
        /// in this class uses only those three keys.
        /// </summary>
        private readonly Dictionary<Mode, AcqEnvListViewModel> _acqEnvLists;

        #endregion Class Variables

        #region View Model Properties

        /// <summary>
        /// Raised without arguments whenever an item in any of the three lists reports a Delay
        /// property change.
        /// </summary>
        public event DelayChanged OnDelayChanged;

        /// <summary>
        /// Compared against the combined item count of all three lists in CanAddAcqEnvItem, not
        /// against each list on its own.
        /// </summary>
        public static int MaxAcqEnvItemsAllowed
        {
            get
            {
                return 9;
            }
        }

        public Dictionary<Mode, AcqEnvListViewModel> AcqEnvLists
        {
            get { return _acqEnvLists; }
        }

        public AcqEnvItemViewModelCollection AllAcqEnvItems// Std - KED - DRC
        {
            get
            {
                // A new collection is built on every get, from arrays of the lists' current items
                // in Std, Ked, Drc order. That order decides which item ChannelGasIsOn finds
                // first.
                return new AcqEnvItemViewModelCollection(new[]
                {
                    _acqEnvLists[Mode.Std].AcqEnvItems.ToArray(),
                    _acqEnvLists[Mode.Ked].AcqEnvItems.ToArray(),
                    _acqEnvLists[Mode.Drc].AcqEnvItems.ToArray()
                });
            }
        }

        public AcqEnvListViewModel DrcAcqEnvListViewModel
        {
            get { return _acqEnvLists[Mode.Drc]; }
        }

        public AcqEnvListViewModel KedAcqEnvListViewModel
        {
            get { return _acqEnvLists[Mode.Ked]; }
        }

        public AcqEnvListViewModel StdAcqEnvListViewModel
        {
            get { return _acqEnvLists[Mode.Std]; }
        }

        #endregion View Model Properties

        #region Constructors

        public AcqEnvListsViewModel(int numGasChannels, bool isModelX, bool isGama)
        {
            // We need to be able to use the dictionary to lookup and access the
            // individual itemModels by mode, but also we need to know the height
            // of them. The listView when acting as a tab can't tell us that because
            // the title tab is the control shown. So we need a container of the three,
            // but the dictionary of the three because we use the dictionary to access
            // the itemModels.
            _acqEnvLists = new Dictionary<Mode, AcqEnvListViewModel>
            {
                {Mode.Drc, new DrcAcqEnvListViewModel(numGasChannels, isModelX, isGama)},
                {Mode.Ked, new KedAcqEnvListViewModel(numGasChannels, isModelX, isGama)},
                {Mode.Std, new StdListViewModel(numGasChannels, isModelX, isGama)}
            };

            // Each child list gets a back reference to this parent before any event is wired.
            _acqEnvLists[Mode.Drc].ParentViewModel = this;
            _acqEnvLists[Mode.Ked].ParentViewModel = this;
            _acqEnvLists[Mode.Std].ParentViewModel = this;

            // Listen to individual model changes 
            _acqEnvLists[Mode.Drc].AcqEnvItems.CollectionChanged += AcqEnvItemViewModelCollectionOnCollectionChanged;
            _acqEnvLists[Mode.Drc].PropertyChanged += OnAcqEnvListPropertyChanged;

            _acqEnvLists[Mode.Ked].AcqEnvItems.CollectionChanged += AcqEnvItemViewModelCollectionOnCollectionChanged;
            _acqEnvLists[Mode.Ked].PropertyChanged += OnAcqEnvListPropertyChanged;

            _acqEnvLists[Mode.Std].AcqEnvItems.CollectionChanged += AcqEnvItemViewModelCollectionOnCollectionChanged;
            _acqEnvLists[Mode.Std].PropertyChanged += OnAcqEnvListPropertyChanged;
        }

        #endregion Constructors

        #region OnPropertyChanged Listener

        /// <summary>
        /// Only these two names are re-raised, unchanged, so code listening to this object sees the
        /// same notification a list raised. Every other list property is ignored.
        /// </summary>
        private void OnAcqEnvListPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // This is the AcqEnvItemViewModel's property names and it's
            // the event keeping the tabs on the MethodRunWizardViewModel in synch
            if (propertyChangedEventArgs.PropertyName == "AcqEnvItemsChanged" ||
                propertyChangedEventArgs.PropertyName == "AcqEnvItemRemoved")
            {
                OnPropertyChanged(propertyChangedEventArgs.PropertyName);
            }
        }

        #endregion OnPropertyChanged Listeners

        #region Methods

        /// <summary>
        /// An item arriving without a channel takes the channel of an existing item with the same
        /// gas name, so one gas shares a channel across modes. If no such item exists,
        /// FirstOrDefault leaves the default ChannelEnum value. The item then goes to the list
        /// keyed by its own Mode.
        /// </summary>
        public void AddAcqEnvItem(AcqEnvItemModel acqEnvItemModel)
        {
            if (acqEnvItemModel.Channel == ChannelEnum.NoChannel)
            {
                acqEnvItemModel.Channel = ChannelGasIsOn(acqEnvItemModel.GasName);
            }
            _acqEnvLists[acqEnvItemModel.Mode].AddAcqEnvItem(acqEnvItemModel);

            // This is for the UI and it's
            // the event keeping the tabs on the MethodRunWizardViewModel in synch
            OnPropertyChanged("AcqEnvItemsChanged");
        }

        /// <summary>
        /// Sums the three lists' GetItemCount results. For example, 4 + 3 + 1 gives 8.
        /// </summary>
        public int GetTotalItemCount()
        {
            return _acqEnvLists[Mode.Drc].GetItemCount() + _acqEnvLists[Mode.Ked].GetItemCount() +
                _acqEnvLists[Mode.Std].GetItemCount();
        }

        /// <summary>
        /// True only while the total is below nine. A total of 8 allows one more item, while 9
        /// refuses it.
        /// </summary>
        public bool CanAddAcqEnvItem()
        {
            if (GetTotalItemCount() < MaxAcqEnvItemsAllowed)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calls Equals on gasName, so gasName must be non-null. The search order is Std, then Ked,
        /// then Drc.
        /// </summary>
        private ChannelEnum ChannelGasIsOn(string gasName)
        {
            return (AllAcqEnvItems.Where(acqEnvItem => gasName.Equals(acqEnvItem.GasName)).Select(acqEnvItem => acqEnvItem.Channel).FirstOrDefault());
        }

        #endregion Methods

        #region AcqEnvList Listeners

        /// <summary>
        /// Only Add and Remove change subscriptions. A Replace, as done when the Drc sort swaps
        /// items in place, leaves subscriptions as they were, and other actions are ignored.
        /// </summary>
        private void AcqEnvItemViewModelCollectionOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Register/Unregister for the property changed event
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in notifyCollectionChangedEventArgs.OldItems)
                {
                    ((AcqEnvItemViewModel)oldItem).PropertyChanged -= AcqEnvItemViewModelOnPropertyChanged;
                }
            }
            else if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newItem in notifyCollectionChangedEventArgs.NewItems)
                {
                    ((AcqEnvItemViewModel)newItem).PropertyChanged += AcqEnvItemViewModelOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Clears the three item collections directly and raises no AcqEnvItemsChanged notification
        /// of its own.
        /// </summary>
        public void ClearLists()
        {
            DrcAcqEnvListViewModel.AcqEnvItems.Clear();
            KedAcqEnvListViewModel.AcqEnvItems.Clear();
            StdAcqEnvListViewModel.AcqEnvItems.Clear();
        }

        /// <summary>
        /// Channel handling runs in order: first the other items are aligned, then the Drc list is
        /// re-sorted, and only then is GasChannelChanged raised, so listeners see the final state.
        /// </summary>
        private void AcqEnvItemViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "Delay")
            {
                if (OnDelayChanged != null) OnDelayChanged();
            }
            else if (propertyChangedEventArgs.PropertyName == "Channel")
            {
                AlignGasChannels((AcqEnvItemViewModel)sender);
                DrcAcqEnvListViewModel.SortAcqEnvItems();
                OnPropertyChanged("GasChannelChanged");
            }
        }

        /// <summary>
        /// Walks every other item in all three lists. An item with the same gas name copies the
        /// changed channel. An item with a different gas on that same channel is moved to
        /// NoChannel. For example, if item A with gas X moves to channel 2, item B with gas X also
        /// gets channel 2, and item C with gas Y on channel 2 drops to NoChannel.
        /// </summary>
        private void AlignGasChannels(AcqEnvItemViewModel currentAcqEnvItem)
        {
            foreach (var acqEnvItem in AllAcqEnvItems)
            {
                if (currentAcqEnvItem != acqEnvItem)
                {
                    if (currentAcqEnvItem.GasName.Equals(acqEnvItem.GasName))
                    {
                        acqEnvItem.Channel = currentAcqEnvItem.Channel;
                    }
                    else if (currentAcqEnvItem.Channel == acqEnvItem.Channel)
                    {
                        acqEnvItem.Channel = ChannelEnum.NoChannel;
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the combined collection built from all three lists.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return AllAcqEnvItems.HasErrors;
            }
        }

        /// <summary>
        /// Uses ==, so the name match is exact and case-sensitive.
        /// </summary>
        public bool Contains(string acqEnvName)
        {
            return AllAcqEnvItems.Any(acqEnvItem => acqEnvItem.AcqEnvName == acqEnvName);
        }

        #endregion
    }
}
