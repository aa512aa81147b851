/*
 * Keeps one diagnostics reading as a bindable object: fourteen backing fields, each behind a
 * property whose setter stores a new value and raises PropertyChanged under that property's name
 * only when the value differs. No property depends on another, so setting IsOverridden leaves
 * Override, CanOverride and OverrideType as they were, and whoever fills the item keeps them
 * consistent.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics
{
    /// <summary>
    /// One diagnostics reading of the instrument. The diagnostics controller fills and changes it;
    /// each property raises its change under its own name.
    /// </summary>
    public class InstrumentDiagnosticsItem : NotificationObject
    {
        private string _subSystem;
        private string _component;
        private string _status;
        private bool _isFault;
        /// <summary>
        /// Only a flag; turning it on or off does not create or clear the override value.
        /// </summary>
        private bool _isOverridden;
        private bool _canOverride;
        private bool _isReadOnly;
        private bool _isNumericType;
        /// <summary>
        /// Nothing here checks that the kind of Override matches this type; both are set on their
        /// own.
        /// </summary>
        private DiagnosticOverrideType _overrideType;
        /// <summary>
        /// Compared by reference in its setter, since the override classes define no Equals of
        /// their own.
        /// </summary>
        private DiagnosticsOverride _override;
        private string _alertMessage;
        /// <summary>
        /// Nothing here keeps MinValue at or below MaxValue or clamps any value into the range.
        /// </summary>
        private double _minValue;
        private double _maxValue;
        private double _defaultStepValue;

        /// <summary>
        /// The subsystem the item belongs to; the schematic filters by it.
        /// </summary>
        public string SubSystem
        {
            get { return _subSystem; }
            set
            {
                // The static Equals compares strings by value, so assigning an equal string raises
                // nothing, and null equals null.
                if (!Equals(_subSystem, value))
                {
                    _subSystem = value;
                    // The lambda lets the base class take the property name from the expression,
                    // so renaming the property keeps the event name in step.
                    RaisePropertyChanged(() => SubSystem);
                }
            }
        }

        public string Component
        {
            get { return _component; }
            set
            {
                if (!Equals(_component, value))
                {
                    _component = value;
                    RaisePropertyChanged(() => Component);
                }
            }
        }

        /// <summary>
        /// The status text shown for the item.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                if (!Equals(_status, value))
                {
                    _status = value;
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Whether the item reports a fault.
        /// </summary>
        public bool IsFault
        {
            get { return _isFault; }
            set
            {
                // Boxed bools are compared by value, so setting true twice raises the change once.
                if (!Equals(_isFault, value))
                {
                    _isFault = value;
                    RaisePropertyChanged(() => IsFault);
                }
            }
        }

        /// <summary>
        /// Whether the item is taken offline and held at its override.
        /// </summary>
        public bool IsOverridden
        {
            get { return _isOverridden; }
            set
            {
                if (!Equals(_isOverridden, value))
                {
                    _isOverridden = value;
                    RaisePropertyChanged(() => IsOverridden);
                }
            }
        }

        public bool CanOverride
        {
            get { return _canOverride; }
            set
            {
                if (!Equals(_canOverride, value))
                {
                    _canOverride = value;
                    RaisePropertyChanged(() => CanOverride);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (!Equals(_isReadOnly, value))
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(() => IsReadOnly);
                }
            }
        }

        public bool IsNumericType
        {
            get { return _isNumericType; }
            set
            {
                if (!Equals(_isNumericType, value))
                {
                    _isNumericType = value;
                    RaisePropertyChanged(() => IsNumericType);
                }
            }
        }

        public DiagnosticOverrideType OverrideType
        {
            get { return _overrideType; }
            set
            {
                if (!Equals(_overrideType, value))
                {
                    _overrideType = value;
                    RaisePropertyChanged(() => OverrideType);
                }
            }
        }

        /// <summary>
        /// The override value the item is held at; its kind says how it is edited.
        /// </summary>
        public DiagnosticsOverride Override
        {
            get { return _override; }
            set
            {
                // Assigning a new override object raises the change even when it holds the same
                // value; changing Value inside the current object raises nothing here.
                if (!Equals(_override, value))
                {
                    _override = value;
                    RaisePropertyChanged(() => Override);
                }
            }
        }

        public string AlertMessage
        {
            get { return _alertMessage; }
            set
            {
                if (!Equals(_alertMessage, value))
                {
                    _alertMessage = value;
                    RaisePropertyChanged(() => AlertMessage);
                }
            }
        }

        public double MinValue
        {
            get { return _minValue; }
            set
            {
                // The static Equals treats NaN as equal to NaN, so setting NaN twice raises one
                // change, unlike a comparison with ==.
                if (!Equals(_minValue, value))
                {
                    _minValue = value;
                    RaisePropertyChanged(() => MinValue);
                }
            }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (!Equals(_maxValue, value))
                {
                    _maxValue = value;
                    RaisePropertyChanged(() => MaxValue);
                }
            }
        }

        /// <summary>
        /// The step by which the override value is changed.
        /// </summary>
        public double DefaultStepValue
        {
            get { return _defaultStepValue; }
            set
            {
                // The same value check applies to the step, so rewriting an unchanged step raises
                // no event.
                if (!Equals(_defaultStepValue, value))
                {
                    _defaultStepValue = value;
                    RaisePropertyChanged(() => DefaultStepValue);
                }
            }
        }
    }
}
