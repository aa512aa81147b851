/*
 * Coordinates the DRC, KED and Std lists through one AcqEnvListsViewModel and owns the shared gas
 * delays. Add and remove requests from the three child lists are received here. An add raises this
 * view model's own request, carrying the existing names and the next id, and its callback builds
 * the new item. A remove drops the item's type from AcqEnvTypeList. Each delay edit is checked on
 * lost focus against its range and the audit trail, and reverted when it fails either check.
 * Changes are passed outside through OnGasDelaysChanged and OnAssigedGasesChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommonControls;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
	public class AcquisitionEnvironmentViewModel : UiExceptionViewModel
	{
		public delegate void AssignedGasesChanged(AcqEnvItemModelCollection acqEnvItems);

		public delegate void GasDelaysChanged(int pressurizeDelay, int exhaustDelay, int channelDelay,
			Dictionary<string, int> flowDelayMap);

		/// <summary>
		/// Lower limits for the three delays; all three share MaxDelay as the upper limit, and
		/// every limit is inclusive.
		/// </summary>
		private const int MinPressurizeDelay = 10;
		private const int MinExhaustDelay = 5;
		private const int MinChannelDelay = 15;
		private const int MaxDelay = 600;
		private readonly GasDelayModel _gasDelayModel;
		private readonly AcqEnvEnableLogic _acqEnvEnableLogic;
		private readonly AcqEnvListsViewModel _acqEnvListsViewModel;
		private readonly bool _isModelX;
		/// <summary>
		/// These hold each delay's value from when its field got focus, so the lost-focus handlers
		/// can revert to it.
		/// </summary>
		private int _ChannelDelayTemp;
		private int _PressurizeDelayTemp;
		private int _ExhaustDelayTemp;

        public AcqEnvTypeList AcqEnvTypeList
        {
            get;
            set;
        }

		public AcqEnvListsViewModel AcqEnvListsViewModel { get { return _acqEnvListsViewModel; } }

		public AcqEnvEnableLogic AcqEnvEnableLogic { get { return _acqEnvEnableLogic; } }

		/// <summary>
		/// Takes items that have a channel, plus Std items with no channel unless they are named
		/// "Standard". For example, a Drc item on NoChannel is left out, a Std item "Standard" on
		/// NoChannel is left out, and a Std item "Foo" on NoChannel is kept. Each entry is the
		/// Clone result of the model, not the live model.
		/// </summary>
		public AcqEnvItemModelCollection AssignedAcqEnvItems
		{
			get
			{
				var gasItems = new AcqEnvItemModelCollection();
				foreach (var gasItem in _acqEnvListsViewModel.AllAcqEnvItems)
				{
					if (gasItem.Channel != ChannelEnum.NoChannel ||
						(gasItem.Mode == Mode.Std && gasItem.AcqEnvName != "Standard"))
					{
						gasItems.Add((AcqEnvItemModel)gasItem.AcqEnvItemModel.Clone());
					}
				}
				return gasItems;
			}
		}

		/// <summary>
		/// Same as AssignedAcqEnvItems, except that every Std item is kept, "Standard" included.
		/// </summary>
		public AcqEnvItemModelCollection UsableAcqEnvItems
		{
			get
			{
				var gasItems = new AcqEnvItemModelCollection();
				foreach (var gasItem in _acqEnvListsViewModel.AllAcqEnvItems)
				{
					if (gasItem.Channel != ChannelEnum.NoChannel || (gasItem.Mode == Mode.Std))
					{
						gasItems.Add((AcqEnvItemModel)gasItem.AcqEnvItemModel.Clone());
					}
				}
				return gasItems;
			}
		}

		/// <summary>
		/// Every item from all lists, unfiltered, as Clone results.
		/// </summary>
		public AcqEnvItemModelCollection ConfiguredAcqEnvItems
		{
			get
			{
				var gasItems = new AcqEnvItemModelCollection();
				foreach (var gasItem in _acqEnvListsViewModel.AllAcqEnvItems)
				{
					gasItems.Add((AcqEnvItemModel)gasItem.AcqEnvItemModel.Clone());
				}

				return gasItems;
			}
		}

		/// <summary>
		/// Uses the same filter as UsableAcqEnvItems, but returns only the names, in the order
		/// AllAcqEnvItems gives them.
		/// </summary>
		public List<string> AcqEnvAcquisitionOrderList
		{
			get
			{
				return _acqEnvListsViewModel.AllAcqEnvItems
					.Where(gasItem => gasItem.Channel != ChannelEnum.NoChannel || gasItem.Mode == Mode.Std)
					.Select(gasItem => gasItem.AcqEnvName)
					.ToList();
			}
		}

		public InteractionRequest<AddAcqEnvNotification> AddAcqEnvItemRequest { get; private set; }
		public ICommand AddGasCommand { get; internal set; }

		public event GasDelaysChanged OnGasDelaysChanged;
		public event AssignedGasesChanged OnAssigedGasesChanged;

		public AcquisitionEnvironmentViewModel(int numGasChannels, bool isModelX, bool isGama)
		{
			_isModelX = isModelX;

			_gasDelayModel = new GasDelayModel();
			_acqEnvEnableLogic = new AcqEnvEnableLogic();

			_acqEnvListsViewModel = new AcqEnvListsViewModel(numGasChannels, isModelX, isGama);
			_acqEnvListsViewModel.OnDelayChanged += AcqEnvListsViewModelOnDelayChanged;
			_acqEnvListsViewModel.PropertyChanged += AcqEnvListsViewModelOnPropertyChanged;

			// The Add and Remove handlers are shared by all three lists; the add notification's
			// Mode tells which list asked.
			_acqEnvListsViewModel.DrcAcqEnvListViewModel.AddAcqEnvItemRequest.Raised += AddAcqEnvItem;
			_acqEnvListsViewModel.DrcAcqEnvListViewModel.RemoveAcqEnvItemRequest.Raised += RemoveAcqEnvItem;

			_acqEnvListsViewModel.KedAcqEnvListViewModel.AddAcqEnvItemRequest.Raised += AddAcqEnvItem;
			_acqEnvListsViewModel.KedAcqEnvListViewModel.RemoveAcqEnvItemRequest.Raised += RemoveAcqEnvItem;

			_acqEnvListsViewModel.StdAcqEnvListViewModel.AddAcqEnvItemRequest.Raised += AddAcqEnvItem;
			_acqEnvListsViewModel.StdAcqEnvListViewModel.RemoveAcqEnvItemRequest.Raised += RemoveAcqEnvItem;

			AddAcqEnvItemRequest = new InteractionRequest<AddAcqEnvNotification>();

			// AddGasCommand passes no event args, so AddAcqEnvItem falls back to Drc mode.
			AddGasCommand = new RelayCommand(o => AddAcqEnvItem(this, null), CanAddGasCommand);

			ChannelDelayGotFocusCommand = new RelayCommand(x=>ChannelDelayGotFocusExecute(this, null));
			ChannelDelayLostFocusCommand = new RelayCommand(x=>ChannelDelayLostFocusExecute(this, null));

			PressurizeDelayGotFocusCommand = new RelayCommand(x=>PressurizeDelayGotFocusExecute(this, null));
			PressurizeDelayLostFocusCommand = new RelayCommand(x=>PressurizeDelayLostFocusExecute(this, null));

			ExhaustDelayGotFocusCommand = new RelayCommand(x=>ExhaustDelayGotFocusExecute(this, null));
			ExhaustDelayLostFocusCommand = new RelayCommand(x=>ExhaustDelayLostFocusExecute(this, null));
		}

		public int ChannelDelayTemp
		{
			get { return _ChannelDelayTemp; }
			set
			{
				if (_ChannelDelayTemp != value)
				{
					_ChannelDelayTemp = value;
					OnPropertyChanged(() => ChannelDelayTemp);
				}
			}
		}

		public int PressurizeDelayTemp
		{
			get { return _PressurizeDelayTemp; }
			set
			{
				if (_PressurizeDelayTemp != value)
				{
					_PressurizeDelayTemp = value;
					OnPropertyChanged(() => PressurizeDelayTemp);
				}
			}
		}

		public int ExhaustDelayTemp
		{
			get { return _ExhaustDelayTemp; }
			set
			{
				if (_ExhaustDelayTemp != value)
				{
					_ExhaustDelayTemp = value;
					OnPropertyChanged(() => ExhaustDelayTemp);
				}
			}
		}

        public ICommand ChannelDelayGotFocusCommand { get; internal set; }

        public ICommand ChannelDelayLostFocusCommand { get; internal set; }

        public ICommand PressurizeDelayGotFocusCommand { get; internal set; }

        public ICommand PressurizeDelayLostFocusCommand { get; internal set; }

        public ICommand ExhaustDelayGotFocusCommand { get; internal set; }

        public ICommand ExhaustDelayLostFocusCommand { get; internal set; }

        /// <summary>
        /// The delay text box edits ChannelDelay directly; this snapshot is the value to fall back
        /// on.
        /// </summary>
        private void ChannelDelayGotFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ChannelDelayTemp = ChannelDelay;
		}

		/// <summary>
		/// If the value changed and is in range, the audit trail decides: a refusal restores the
		/// snapshot, and approval makes the new value the snapshot. Any value out of range is
		/// restored whether or not it changed. For example, with a snapshot of 20, typing 700
		/// restores 20. Each restore goes through the setter, so OnGasDelaysChanged fires again.
		/// </summary>
		private void ChannelDelayLostFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (ChannelDelay != ChannelDelayTemp)
			{
				

				if (IsValidChannelDelay)
				{
					if (!AuditTrailManager.Instance.AllowChannelDelayChange(ChannelDelay))
					{
						ChannelDelay = ChannelDelayTemp;
						OnPropertyChanged(() => ChannelDelay);
					}
					else
					{
						ChannelDelayTemp = ChannelDelay;
					}
				}

			}

			if(!IsValidChannelDelay)
			{
				ChannelDelay = ChannelDelayTemp;
			}
		}

		private void PressurizeDelayGotFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			PressurizeDelayTemp = PressurizeDelay;
		}

		/// <summary>
		/// Follows the same accept-or-revert steps as the channel delay, within 10 to 600.
		/// </summary>
		private void PressurizeDelayLostFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
	
			if (PressurizeDelayTemp != PressurizeDelay)
			{
				if (IsValidPressurizeDelay)
				{
					if (!AuditTrailManager.Instance.AllowPressurizeDelayChange(PressurizeDelay))
					{
						PressurizeDelay = PressurizeDelayTemp;
						OnPropertyChanged(() => PressurizeDelay);
					}
					else
					{
						PressurizeDelayTemp = PressurizeDelay;
					}
				}
			}

			if(!IsValidPressurizeDelay)
			{
				PressurizeDelay = PressurizeDelayTemp;
			}
		}

		private void ExhaustDelayGotFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ExhaustDelayTemp = ExhaustDelay;
		}

		/// <summary>
		/// Follows the same accept-or-revert steps as the channel delay, within 5 to 600.
		/// </summary>
		private void ExhaustDelayLostFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (ExhaustDelayTemp != ExhaustDelay)
			{
				if (IsValidExhaustDelay)
				{
					if (!AuditTrailManager.Instance.AllowExhaustDelayChange(ExhaustDelay))
					{
						ExhaustDelay = ExhaustDelayTemp;
						OnPropertyChanged(() => ExhaustDelay);
					}
					else
					{
						ExhaustDelayTemp = ExhaustDelay;
					}
				}
			}

			if(!IsValidExhaustDelay)
			{
				ExhaustDelay = ExhaustDelayTemp;
			}
		}

		private bool CanAddGasCommand(object obj)
		{
			return _acqEnvListsViewModel.CanAddAcqEnvItem();
		}

		/// <summary>
		/// Reacts to any property change of the lists: it refreshes the order list binding, pushes
		/// a fresh AssignedAcqEnvItems snapshot, and rebuilds AcqEnvTypeList from the types of all
		/// current items.
		/// </summary>
		private void AcqEnvListsViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			OnPropertyChanged("AcqEnvAcquisitionOrderList");

			if (OnAssigedGasesChanged != null)
			{
				OnAssigedGasesChanged(AssignedAcqEnvItems);
			}
            // Within this class, AcqEnvTypeList is assigned only here; AddAcqEnvItem and
            // RemoveAcqEnvItem both read it.
            this.AcqEnvTypeList = new AcqEnvTypeList();
            this.AcqEnvTypeList.Merge(new AcqEnvTypeList(_acqEnvListsViewModel.AllAcqEnvItems.Select(gasItem => gasItem.AcqEnvType).ToList()));
        }

		private void AcqEnvListsViewModelOnDelayChanged()
		{
			OnGasDelaysChanged?.Invoke(PressurizeDelay, ExhaustDelay, ChannelDelay, GetFlowDelayMap);
		}

		private void AddAcqEnvItem(object sender, InteractionRequestedEventArgs interactionRequestedEventArgs)
		{
			// Drc is the default when the request did not come with an AddAcqEnvNotification, as
			// with AddGasCommand.
			var mode = Mode.Drc;
			if (interactionRequestedEventArgs != null && interactionRequestedEventArgs.Context is AddAcqEnvNotification)
			{
				mode = ((AddAcqEnvNotification)interactionRequestedEventArgs.Context).Mode;
			}

			AddAcqEnvItemRequest.Raise(new AddAcqEnvNotification(_acqEnvListsViewModel.AllAcqEnvItems
				.Select(gasItem => gasItem.AcqEnvName).ToList(), 
			    this.AcqEnvTypeList.NextAcqEnvId,
				_isModelX, mode),
				acqEnv =>
				{
					// An empty name from the dialog, or a refusal by the audit trail, drops the
					// add without any other effect.
					if (!string.IsNullOrEmpty(acqEnv.AcqEnvName) && AuditTrailManager.Instance.AllowCreateAcquisitionProfile(acqEnv.AcqEnvName))
					{
                        // The id that AcqEnvTypeList.Add returns is the one stored on the item,
                        // and it may differ from the id the dialog proposed.
                        var acqEnvId = this.AcqEnvTypeList.Add(new AcqEnvType(acqEnv.AcqEnvId, acqEnv.AcqEnvName));
						// New items start on NoChannel with MinChannelDelay among their numbers.
						// Drc items get 0.45 where other modes get DefaultRpq. The two flags are
						// the negations of CustomQid and DacsUnlinked, and the settling value is
						// the default only when DACs are unlinked.
						_acqEnvListsViewModel.AddAcqEnvItem(new AcqEnvItemModel(acqEnvId,
							acqEnv.AcqEnvName, acqEnv.GasName, ChannelEnum.NoChannel, acqEnv.Mode,
							0, MinChannelDelay, 0, 
							acqEnv.Mode == Mode.Drc ? .45 : AcqEnvItemModel.DefaultRpq,
							!acqEnv.CustomQid, !acqEnv.DacsUnlinked,
							acqEnv.DacsUnlinked ? AcqEnvItemModel.DefaultSettlingDelay : 0.0 ));
					}
				});
		}

		private void RemoveAcqEnvItem(object sender, InteractionRequestedEventArgs e)
		{
            // Any other kind of context is ignored.
            var removeAcqEnvNotification = e.Context as RemoveAcqEnvNotification;
            if (removeAcqEnvNotification != null)
            {
                this.AcqEnvTypeList.Remove(removeAcqEnvNotification.AcqEnvType.Name);
            }
        }

		/// <summary>
		/// Names are the keys, so ToDictionary throws ArgumentException if two items across the
		/// lists share a name.
		/// </summary>
		private Dictionary<string, int> GetFlowDelayMap
		{
			get { return _acqEnvListsViewModel.AllAcqEnvItems.ToDictionary(gasItem => gasItem.AcqEnvName, gasItem => gasItem.Delay); }
		}

		//
		// Pressure Delay
		//

		public int PressurizeDelay
		{
			get { return _gasDelayModel.PressurizeDelay; }

			set
			{
				// Nothing happens when the value does not change. Otherwise the value goes into
				// GasDelayModel and listeners get all three delays together with the current flow
				// delay map.
				if (_gasDelayModel.PressurizeDelay != value)
				{
					_gasDelayModel.PressurizeDelay = value;
					OnPropertyChanged(() => PressurizeDelay);
					OnGasDelaysChanged?.Invoke(PressurizeDelay, ExhaustDelay, ChannelDelay, GetFlowDelayMap);
				}
			}
		}

		//
		// Exhaust Delay
		//

		public int ExhaustDelay
		{
			get { return _gasDelayModel.ExhaustDelay; }

			set
			{
				if (_gasDelayModel.ExhaustDelay != value)
				{
					_gasDelayModel.ExhaustDelay = value;
					OnPropertyChanged(() => ExhaustDelay);
					OnGasDelaysChanged?.Invoke(PressurizeDelay, ExhaustDelay, ChannelDelay, GetFlowDelayMap);
				}
			}
		}

		//
		// Channel Delay
		//

		public int ChannelDelay
		{
			get { return _gasDelayModel.ChannelDelay; }

			set
			{
				if (_gasDelayModel.ChannelDelay != value)
				{
					_gasDelayModel.ChannelDelay = value;
					OnPropertyChanged(() => ChannelDelay);
					OnGasDelaysChanged?.Invoke(PressurizeDelay, ExhaustDelay, ChannelDelay, GetFlowDelayMap);
				}
			}
		}

		#region IDataErrorInfo Members

		public override string Error
		{
			get { return null; }
		}

		/// <summary>
		/// Serves IDataErrorInfo: it returns a message only for a delay property that is out of
		/// range, and null for every other case.
		/// </summary>
		public override string this[string columnName]
		{
			get
			{
				if ((columnName == "PressurizeDelay") && !IsValidPressurizeDelay)
				{
					return Strings.InvalidPressurizeDelay;
				}
				else if ((columnName == "ExhaustDelay") && !IsValidExhaustDelay)
				{
					return Strings.InvalidExhaustDelay;
				}
				else if ((columnName == "ChannelDelay") && !IsValidChannelDelay)
				{
					return Strings.InvalidChannelDelay;
				}

				return null;
			}
		}

		bool IsValidPressurizeDelay
		{
			get { return PressurizeDelay >= MinPressurizeDelay && PressurizeDelay <= MaxDelay; }
		}

		bool IsValidExhaustDelay
		{
			get { return ExhaustDelay >= MinExhaustDelay && ExhaustDelay <= MaxDelay; }
		}

		bool IsValidChannelDelay
		{
			get { return ChannelDelay >= MinChannelDelay && ChannelDelay <= MaxDelay; }
		}

		/// <summary>
		/// Besides the three delay ranges, any error reported by the lists also counts as a data
		/// error.
		/// </summary>
		public override bool HasDataError
		{
			get
			{
				return !IsValidPressurizeDelay ||
				       !IsValidExhaustDelay ||
				       !IsValidChannelDelay ||
				       AcqEnvListsViewModel.HasErrors;
			}
		}

		#endregion
	}
}
