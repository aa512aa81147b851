/*
 * Backs one list of acquisition environment items and its add, remove and undo commands. Adding
 * only raises a request that names the list's mode; the actual add arrives later through the
 * public AddAcqEnvItem(AcqEnvItemModel). Removing asks for confirmation, checks the audit trail,
 * keeps a copy for undo and raises a remove request before taking the item out. Undo re-adds that
 * copy after confirmation. Property notifications named "AcqEnvItemRemoved" and
 * "AcqEnvItemsChanged" tell listeners that the list changed.
 */
using CommonControls;
using System.Collections.Specialized;
using System.Windows.Input;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil;
using System;
using System.Linq;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
	/// <summary>
	/// Subclasses decide how items are sorted and may forbid removing particular items.
	/// </summary>
	public abstract class AcqEnvListViewModel : ObservableModel
	{
		private readonly AcqEnvItemViewModelCollection _acqEnvItems;
		private int _selectedIndex;
		/// <summary>
		/// Holds a copy of only the most recently removed item, so undo reaches back one removal;
		/// it is set to null after a successful undo.
		/// </summary>
		private AcqEnvItemModel _undoItem;
		private readonly bool _isChannelBEnabled;
		protected readonly bool _isModelX;
		protected readonly bool _isGama;
		private readonly int _numGasChannels;

		protected AcqEnvListViewModel(int numGasChannels, bool isModelX, bool isGama)
		{
			_isGama = isGama;
			_isModelX = isModelX;
			_isChannelBEnabled = numGasChannels > 1;
			_numGasChannels = numGasChannels;

			// -1 means nothing is selected, and CanRemoveAcqEnvItem relies on that value.
			_selectedIndex = -1;
			_acqEnvItems = new AcqEnvItemViewModelCollection();
			_acqEnvItems.CollectionChanged += AcqEnvItemsOnCollectionChanged;

			AddAcqEnvItemCommand = new RelayCommand(AddAcqEnvItem, CanAddAcqEnvItem);
			RemoveAcqEnvItemCommand = new RelayCommand(o => RemoveAcqEnvItem(), o => CanRemoveAcqEnvItem());
			// DetermineChannel compares GasName with Equals, so undo stays disabled until the kept
			// item has a non-empty gas name.
			UndoCommand = new RelayCommand(o => Undo(),
				o => _undoItem != null && !string.IsNullOrEmpty(_undoItem.GasName));
			AddAcqEnvItemRequest = new InteractionRequest<AddAcqEnvNotification>();
			RemoveAcqEnvItemRequest = new InteractionRequest<RemoveAcqEnvNotification>();
			ConfirmationRequest = new InteractionRequest<Confirmation>();
		}

        /// <summary>
        /// The add command is enabled only once this is set and the parent itself allows adding.
        /// </summary>
        public AcqEnvListsViewModel ParentViewModel
		{
			get; set;
		}

		private bool CanAddAcqEnvItem(object obj)
		{
			return ParentViewModel != null && ParentViewModel.CanAddAcqEnvItem();
		}

		public int GetItemCount()
		{
			return _acqEnvItems.Count();
		}

		public abstract void SortAcqEnvItems();

		public int SelectedIndex
		{
			get { return _selectedIndex; }

			set
			{
				_selectedIndex = value;
				OnPropertyChanged(() => SelectedIndex);
			}
		}

		public ICommand AddAcqEnvItemCommand { get; internal set; }
		public ICommand RemoveAcqEnvItemCommand { get; internal set; }
		public ICommand UndoCommand { get; internal set; }
		public InteractionRequest<AddAcqEnvNotification> AddAcqEnvItemRequest { get; private set; }
		public InteractionRequest<RemoveAcqEnvNotification> RemoveAcqEnvItemRequest { get; private set; }
		public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }
		public AcqEnvItemViewModelCollection AcqEnvItems { get { return _acqEnvItems; } }

		protected virtual bool CanRemoveAcqEnvItem()
		{
			return _selectedIndex != -1;
		}

		private void AcqEnvItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove)
			{
				OnPropertyChanged("AcqEnvItemRemoved");
			}
		}

		/// <summary>
		/// The command parameter picks the mode: a Drc list view model gives Drc, a Ked one gives
		/// Ked, and anything else, including null, gives Std.
		/// </summary>
		private void AddAcqEnvItem(object obj)
		{
			AddAcqEnvItemRequest.Raise(new AddAcqEnvNotification(
				obj is DrcAcqEnvListViewModel ? Mode.Drc :
				obj is KedAcqEnvListViewModel ? Mode.Ked : Mode.Std));
		}

		public void AddAcqEnvItem(AcqEnvItemModel acqEnvItemModel)
		{
			AcqEnvItems.Add(new AcqEnvItemViewModel(acqEnvItemModel, _isModelX, _numGasChannels));
			SortAcqEnvItems();
		}

		private void RemoveAcqEnvItem()
		{
			ConfirmationRequest.Raise(new Confirmation()
			{
				Content = string.Format(Strings.DoYouWantToRemoveAcqEnvItem, _acqEnvItems[_selectedIndex].AcqEnvName),
				Title = Strings.RemoveAcqEnvItem
			},
			confirmation =>
			{
				if (confirmation.Confirmed && AuditTrailManager.Instance.AllowRemoveAcquisitionProfile(_acqEnvItems[_selectedIndex].AcqEnvName))
				{
					// The copy is taken and the remove request is raised while the index still
					// points at the item; after Remove the same index would point at a different
					// item or past the end.
					_undoItem = new AcqEnvItemModel(_acqEnvItems[_selectedIndex].AcqEnvItemModel);
					RemoveAcqEnvItemRequest.Raise(new RemoveAcqEnvNotification(_acqEnvItems[_selectedIndex].AcqEnvType));
					// Removing raises CollectionChanged, which turns into the "AcqEnvItemRemoved"
					// notification.
					_acqEnvItems.Remove(_acqEnvItems[_selectedIndex]);
				}
			});
		}

		private void Undo()
		{
			ConfirmationRequest.Raise(new Confirmation()
			{
				Content = string.Format(Strings.DoYouWantToUndoLastRemoval, _undoItem.AcqName),
				Title = Strings.Undo
			},
			confirmation =>
			{
				if (confirmation.Confirmed)
				{
					 // The restored item takes the channel of the first remaining item with the
					 // same gas name, or the enum's default value if no item uses that gas.
					 _undoItem.Channel = DetermineChannel(_undoItem);

					 if (AuditTrailManager.Instance.AllowCreateAcquisitionProfile(_undoItem.AcqName))
					 {
						 // Added as any item is, so the list is sorted again, and announced, so the
						 // parent takes the item's type back into its type list.
						 AddAcqEnvItem(_undoItem);
						 OnPropertyChanged("AcqEnvItemsChanged");
						 _undoItem = null;
					 }
				}
			});
		}

		private ChannelEnum DetermineChannel(AcqEnvItemModel acqEnvItemModel)
		{
			// Only the first match counts, so if several items share the gas, the earliest one in
			// list order decides the channel.
			return _acqEnvItems
				.Where(acqEnvItem => acqEnvItemModel.GasName.Equals(acqEnvItem.GasName))
				.Select(acqEnvItem => acqEnvItem.Channel)
				.FirstOrDefault();
		}

		public void ProcessDrop(object sender, ProcessDropEventArgs<AcqEnvItemViewModel> e)
		{
			// A negative OldIndex means the item did not come from this list, so nothing is moved,
			// but the list is still sorted again and the change is still announced.
			if (-1 < e.OldIndex)
			{
				_acqEnvItems.Move(e.OldIndex, e.NewIndex);
			}

			SortAcqEnvItems();

			OnPropertyChanged("AcqEnvItemsChanged");
		}
	}
}
