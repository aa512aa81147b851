/*
 * Wraps one acquisition environment model for editing, exposing its fields as change-notifying
 * properties, offering the selectable gas channels, and reporting validation per column through
 * the indexer and overall through HasDataError. Setters write straight into the held model, while
 * the AcqEnvItemModel property hands out the result of Clone instead of the held instance. Flow
 * delay and settling delay edits go through a focus cycle: the got-focus command snapshots the
 * current value into a temp property, and the lost-focus command asks AuditTrailManager whether
 * the change is allowed. If the change is refused, or the new value is out of range, the snapshot
 * is restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using CommonControls;
using CommonControls.Gases;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class AcqEnvItemViewModel : UiExceptionViewModel
    {
        /// <summary>
        /// Flow limits are inclusive, and a null flow is also accepted by IsValidFlow.
        /// </summary>
        private const double MinFlow = 0;
        private const double MaxFlow = 7.288;
        /// <summary>
        /// Delay limits apply only outside STD mode, since IsValidDelay passes every STD item.
        /// </summary>
        private const double MinDelay = 1;
        private const double MaxDelay = 600;
        private const double MinRpa = 0;
        private const double MaxRpa = 0.240;
        private const double MinRpq = 0.05;
        private const double MaxRpq = 0.9;
        private const int MinSettlingDelay = 0;
        private const int MaxSettlingDelay = 600;
        private readonly AcqEnvItemModel _acqEnvItemModel;
        /// <summary>
        /// Channels B and C are appended from this list by index in the constructor, depending on
        /// how many gas channels exist.
        /// </summary>
        private readonly List<ChannelType> _optionalChannels = new List<ChannelType>
        {
            new ChannelType(ChannelEnum.ChannelB, Strings.ChannelB),
            new ChannelType(ChannelEnum.ChannelC, Strings.ChannelC)
        };

        private readonly ChannelCollection _channels;
        private readonly bool _isModelX;
        /// <summary>
        /// Holds the delay as it was at got-focus, so lost-focus can compare against it and restore
        /// it.
        /// </summary>
        private int _DelayTemp;
        private int _SettlingDelayTemp;

        public ChannelCollection Channels { get { return _channels; } }

        public AcqEnvItemModel AcqEnvItemModel { get { return (AcqEnvItemModel)_acqEnvItemModel.Clone(); } }

        public AcqEnvItemViewModel(AcqEnvItemModel acqEnvItemModel, bool isModelX, int numGasChannels)
        {
            _isModelX = isModelX;
            _acqEnvItemModel = acqEnvItemModel;
            // The list always starts with NoChannel and ChannelA, whatever the channel count.
            _channels = new ChannelCollection
            {
                new ChannelType(ChannelEnum.NoChannel, string.Empty),
                new ChannelType(ChannelEnum.ChannelA, Strings.ChannelA)
            };

            // With numGasChannels 3 the loop adds ChannelB and ChannelC, with 2 only ChannelB, and
            // with 1 or less nothing.
            for (var i = 1; i < numGasChannels; i++)
                _channels.Add(_optionalChannels[i - 1]);

            // Each command ignores its parameter and calls its handler with this view model and
            // null event args.
            FlowDelayGotFocusCommand = new RelayCommand(x => FlowDelayGotFocusExecute(this, null));
            FlowDelayLostFocusCommand = new RelayCommand(x => FlowDelayLostFocusExecute(this, null));
            SettlingDelayGotFocusCommand = new RelayCommand(x => SettlingDelayGotFocusExecute(this, null));
            SettlingDelayLostFocusCommand = new RelayCommand(x => SettlingDelayLostFocusExecute(this, null));
        }

        public int SettlingDelayTemp
        {
            get { return _SettlingDelayTemp; }
            set
            {
                if (_SettlingDelayTemp != value)
                {
                    _SettlingDelayTemp = value;
                    OnPropertyChanged(() => SettlingDelayTemp);
                }
            }
        }

        public int DelayTemp
        {
            get { return _DelayTemp; }
            set
            {
                if (_DelayTemp != value)
                {
                    _DelayTemp = value;
                    OnPropertyChanged(() => DelayTemp);
                }
            }
        }

        public ICommand FlowDelayGotFocusCommand { get; internal set; }

        public ICommand FlowDelayLostFocusCommand { get; internal set; }

        public ICommand SettlingDelayGotFocusCommand { get; internal set; }

        public ICommand SettlingDelayLostFocusCommand { get; internal set; }

        private void FlowDelayGotFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            DelayTemp = Delay;
        }

        /// <summary>
        /// Example: the snapshot is 30 and the user types 45. AllowFlowDelayChange is asked with
        /// 45; if it refuses, Delay goes back to 30, and if it allows, the snapshot becomes 45 so a
        /// later focus loss without an edit skips the check.
        /// </summary>
        private void FlowDelayLostFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (DelayTemp != Delay && IsValidDelay)
            {
                if (AuditTrailManager.Instance.AllowFlowDelayChange(AcqEnvName, Delay) == false)
                {
                    Delay = DelayTemp;
                    // Raised again explicitly so the bound field redraws the restored value.
                    OnPropertyChanged(() => (Delay));
                }
                else
                {
                    DelayTemp = Delay;
                }
            }
            // An out-of-range entry, such as 0 outside STD mode, is rolled back to the snapshot
            // without consulting the audit trail.
            if (!IsValidDelay)
            {
                Delay = DelayTemp;
            }
        }

        private void SettlingDelayGotFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            SettlingDelayTemp = SettlingDelay;
        }

        /// <summary>
        /// Same cycle as the flow delay, but against the settling delay range 0 to 600, which
        /// applies in every mode.
        /// </summary>
        private void SettlingDelayLostFocusExecute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (SettlingDelayTemp != SettlingDelay && IsValidSettlingDelay)
            {
                if (AuditTrailManager.Instance.AllowSettlingDelayChange(AcqEnvName, SettlingDelay) == false)
                {
                    SettlingDelay = SettlingDelayTemp;
                    OnPropertyChanged(() => (SettlingDelay));
                }
                else
                {
                    SettlingDelayTemp = SettlingDelay;
                }
            }
            if (!IsValidSettlingDelay)
            {
                SettlingDelay = SettlingDelayTemp;
            }
        }

        public AcqEnvType AcqEnvType { get { return new AcqEnvType(_acqEnvItemModel.AcqEnvId, _acqEnvItemModel.AcqName); } }

        public string AcqEnvName { get { return _acqEnvItemModel.AcqName; } }

        public string GasName { get { return _acqEnvItemModel.GasName; } }

        public Mode Mode { get { return _acqEnvItemModel.Mode; } }

        public bool IsNotStdModeItem { get { return Mode != Mode.STD; } }

        public bool DacsUnlinked { get { return !_acqEnvItemModel.DacsLinked; } }

        private bool CustomQID { get { return !_acqEnvItemModel.DefaultQid; } }

        /// <summary>
        /// Shows Yes when the model does not use the default QID, and No otherwise.
        /// </summary>
        public string IsCustomQIDText
        {
            get
            {
                if (_acqEnvItemModel.DefaultQid)
                    return Strings.NoText;
                return Strings.YesText;
            }
        }

        public string IsDacsUnlinkedText
        {
            get
            {
                if (_acqEnvItemModel.DacsLinked)
                    return Strings.NoText;
                return Strings.YesText;
            }
        }

        public bool IsFlexModeInstalled
        {
            get { return AcquisitionEnvironmentController.IsFlexMode(); }
        }

        /// <summary>
        /// Example: unlinked DACs with a custom QID give 3, unlinked DACs alone give 2, a custom
        /// QID alone gives 1, and neither gives 0.
        /// </summary>
        public int ProfileModifiers
        {
            get
            {
                if (DacsUnlinked || CustomQID)
                {
                    if (DacsUnlinked && CustomQID)
                        return 3;

                    if (DacsUnlinked && !CustomQID)
                        return 2;

                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Only the item named exactly "Standard" is disabled for editing.
        /// </summary>
        public bool IsItemEnabled { get { return _acqEnvItemModel.AcqName != "Standard"; } }

        public ChannelEnum Channel
        {
            get { return _acqEnvItemModel.Channel; }
            set
            {
                if (_acqEnvItemModel.Channel == value)
                    return;

                _acqEnvItemModel.Channel = value;
                OnPropertyChanged(() => Channel);
            }
        }

        public double? Flow
        {
            get { return _acqEnvItemModel.Flow; }
            set
            {
                if (_acqEnvItemModel.Flow == value)
                    return;

                _acqEnvItemModel.Flow = value;
                OnPropertyChanged(() => Flow);
            }
        }

        public int Delay
        {
            get { return _acqEnvItemModel.Delay; }
            set
            {
                if (_acqEnvItemModel.Delay == value)
                    return;

                _acqEnvItemModel.Delay = value;
                OnPropertyChanged(() => Delay);
            }
        }

        public double Rpa
        {
            get { return _acqEnvItemModel.Rpa; }
            set
            {
                // Changes smaller than 1e-7 count as equal, so floating-point noise does not raise
                // a notification.
                if (Math.Abs(_acqEnvItemModel.Rpa - value) < 0.0000001)
                    return;

                _acqEnvItemModel.Rpa = value;
                OnPropertyChanged(() => Rpa);
            }
        }

        public double Rpq
        {
            get { return _acqEnvItemModel.Rpq; }
            set
            {
                if (Math.Abs(_acqEnvItemModel.Rpq - value) < 0.0000001)
                    return;

                _acqEnvItemModel.Rpq = value;
                OnPropertyChanged(() => Rpq);
            }
        }

        public int SettlingDelay
        {
            get { return _acqEnvItemModel.SettlingDelay; }
            set
            {
                if (_acqEnvItemModel.SettlingDelay == value)
                    return;

                _acqEnvItemModel.SettlingDelay = value;
                OnPropertyChanged(() => SettlingDelay);
            }
        }

        #region Overrides of UiExceptionViewModel

        /// <summary>
        /// Always null; errors are reported per column through the indexer instead.
        /// </summary>
        public override string Error
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Column names match the property names; a null result means the column is valid. For
        /// Channel, the message from ValidateGas is returned directly, and that message can itself
        /// be null.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (columnName == "Channel")
                    return ValidateGas();
                if (columnName == "Flow" && !IsValidFlow)
                    return Strings.InvalidFlow;
                if (columnName == "Delay" && !IsValidDelay)
                    return Strings.InvalidFlowDelay;
                if (columnName == "Rpa" && !IsValidRpa)
                    return Strings.InvalidRpa;
                if (columnName == "Rpq" && !IsValidRpq)
                    return Strings.InvalidRpq;
                if (columnName == "SettlingDelay" && !IsValidSettlingDelay)
                    return Strings.InvalidSettlingDelay;
                return null;
            }
        }

        /// <summary>
        /// The checks run in order, and only the first failing rule's message is returned.
        /// </summary>
        private string ValidateGas()
        {
            if (!IsAmmoniaChannelValid)
                return Strings.AmmoniaNotChannelA;
            if (!IsOxygenNotOnChannelA)
                return Strings.OxygenChannelA;
            if (!IsMethaneNotOnChannelA)
                return Strings.MethaneChannelA;
            return null;
        }

        #region Channel Properties

        private bool IsAmmoniaChannelValid
        {
            get
            {
                // Ammonia passes only on a channel value ordered at or below ChannelA; any other
                // gas passes.
                return GasName != StaticGasTypes.Gases[GasEnum.Ammonia] || Channel <= ChannelEnum.ChannelA;
            }
        }

        private bool IsOxygenNotOnChannelA
        {
            get
            {
                // Oxygen fails only when it sits exactly on ChannelA and the instrument is not
                // model X.
                return GasName != StaticGasTypes.Gases[GasEnum.Oxygen] || Channel < ChannelEnum.ChannelA || Channel > ChannelEnum.ChannelA || _isModelX;
            }
        }

        private bool IsMethaneNotOnChannelA
        {
            get
            {
                // Methane follows the same rule as oxygen: it is rejected only on ChannelA and
                // only when the instrument is not model X.
                return GasName != StaticGasTypes.Gases[GasEnum.Methane] || Channel < ChannelEnum.ChannelA || Channel > ChannelEnum.ChannelA || _isModelX;
            }
        }

        #endregion

        #region Flow-Delay Properties

        private bool IsValidFlow
        {
            get
            {
                // The explicit null test is needed because comparisons on a null double? are false
                // and would otherwise flag an empty flow.
                return (Flow == null) || ((Flow >= MinFlow) && (Flow <= MaxFlow));
            }
        }

        private bool IsValidDelay
        {
            get
            {
                // Example: a non-STD item with Delay 0 or 601 is invalid, while an STD item passes
                // whatever its delay.
                return (Mode == Mode.STD) || ( (Delay >= MinDelay) && (Delay <= MaxDelay) );
            }
        }

        private bool IsValidRpa
        {
            get
            {
                return Rpa >= MinRpa && Rpa <= MaxRpa;
            }
        }

        private bool IsValidRpq
        {
            get
            {
                return Rpq >= MinRpq && Rpq <= MaxRpq;
            }
        }

        private bool IsValidSettlingDelay
        {
            get
            {
                return SettlingDelay >= MinSettlingDelay && SettlingDelay <= MaxSettlingDelay;
            }
        }

        #endregion
        /// <summary>
        /// Combines the same rules that the indexer reports, so it is true exactly when at least
        /// one column would show a message.
        /// </summary>
        public override bool HasDataError
        {
            get
            {
                return !IsAmmoniaChannelValid ||
                       !IsOxygenNotOnChannelA ||
                       !IsMethaneNotOnChannelA ||
                       !IsValidFlow ||
                       !IsValidDelay ||
                       !IsValidRpa ||
                       !IsValidRpq ||
                       !IsValidSettlingDelay;
            }
        }
    }
}
