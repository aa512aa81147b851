/*
 * Every setter compares the new value with the stored one through object.Equals and raises a
 * change only when they differ, so writing the same value again stays silent. CurrentValue and
 * AlertValue also raise a change for UsagePercentage, the one computed property, because it is
 * derived from both and has no setter to announce it. No setter checks or limits its value.
 */
using System;
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance
{
    /// <summary>
    /// One maintenance reminder: a built-in one of the instrument application (IsCustom false,
    /// addressed by Id) or a custom one kept in CustomMaintenancesFile.xml (addressed by Uid).
    /// Each property raises its change under its own name.
    /// </summary>
    public class InstrumentMaintenanceItem : NotificationObject
    {
        /// <summary>
        /// Each new item starts with its own random Uid, so two items built in code differ before
        /// anything assigns one; setting Uid replaces it.
        /// </summary>
        private Guid _uid = Guid.NewGuid();
        private int _id;
        private string _component;
        private string _description;
        private string _criteria;
        private double _currentValue;
        private double _alertValue;
        private double _alertWarningValue;
        private string _remaining;
        private bool _isAlertOn;
        private bool _isCustom;
        private string _alertStrings;
        /// <summary>
        /// There is no initializer, so Statistics returns null until it is set, not
        /// InstrumentMaintenanceItemNoStatistics.Instance.
        /// </summary>
        private InstrumentMaintenanceItemStatistics _statistics;

        public Guid Uid
        {
            get { return _uid; }
            set
            {
                // Equals boxes both Guids and compares them by value, so assigning an equal Guid
                // from another source raises nothing.
                if (!Equals(_uid, value))
                {
                    _uid = value;
                    RaisePropertyChanged(() => Uid);
                }
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                if (!Equals(_id, value))
                {
                    _id = value;
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public string Component
        {
            get { return _component; }
            set
            {
                // String Equals is ordinal and case-sensitive, so "Pump" to "pump" raises a
                // change, and so does null to an empty string.
                if (!Equals(_component, value))
                {
                    _component = value;
                    RaisePropertyChanged(() => Component);
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (!Equals(_description, value))
                {
                    _description = value;
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Criteria
        {
            get { return _criteria; }
            set
            {
                if (!Equals(_criteria, value))
                {
                    _criteria = value;
                    RaisePropertyChanged(() => Criteria);
                }
            }
        }

        public double CurrentValue
        {
            get { return _currentValue; }
            set
            {
                // Double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so setting
                // NaN twice or switching zero's sign raises nothing.
                if (!Equals(_currentValue, value))
                {
                    _currentValue = value;
                    RaisePropertyChanged(() => CurrentValue);
                    // UsagePercentage reads this value, so a binding to it refreshes only through
                    // this second notification: CurrentValue 50 with AlertValue 200 shows 0.25.
                    RaisePropertyChanged(() => UsagePercentage);
                }
            }
        }

        public double AlertValue
        {
            get { return _alertValue; }
            set
            {
                if (!Equals(_alertValue, value))
                {
                    _alertValue = value;
                    RaisePropertyChanged(() => AlertValue);
                    // Setting AlertValue to zero or below also changes UsagePercentage, which then
                    // reads 0.
                    RaisePropertyChanged(() => UsagePercentage);
                }
            }
        }

        public double AlertWarningValue
        {
            get { return _alertWarningValue; }
            set
            {
                if (!Equals(_alertWarningValue, value))
                {
                    _alertWarningValue = value;
                    // UsagePercentage does not use the warning value, so only this property's own
                    // change is raised.
                    RaisePropertyChanged(() => AlertWarningValue);
                }
            }
        }

        public string Remaining
        {
            get { return _remaining; }
            set
            {
                if (!Equals(_remaining, value))
                {
                    _remaining = value;
                    RaisePropertyChanged(() => Remaining);
                }
            }
        }

        public bool IsAlertOn
        {
            get { return _isAlertOn; }
            set
            {
                if (!Equals(_isAlertOn, value))
                {
                    _isAlertOn = value;
                    RaisePropertyChanged(() => IsAlertOn);
                }
            }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                if (!Equals(_isCustom, value))
                {
                    _isCustom = value;
                    RaisePropertyChanged(() => IsCustom);
                }
            }
        }

        public string AlertStrings
        {
            get { return _alertStrings; }
            set
            {
                if (!Equals(_alertStrings, value))
                {
                    _alertStrings = value;
                    RaisePropertyChanged(() => AlertStrings);
                }
            }
        }

        public InstrumentMaintenanceItemStatistics Statistics
        {
            get { return _statistics; }
            set
            {
                if (!Equals(_statistics, value))
                {
                    _statistics = value;
                    RaisePropertyChanged(() => Statistics);
                }
            }
        }

        /// <summary>
        /// How far the count has come towards the alert value, as a fraction (0.25 is a quarter).
        /// </summary>
        public double UsagePercentage
        {
            // An AlertValue of zero, a negative one or NaN fails the test and gives 0 instead of a
            // division. The result is not clamped: 300 of 200 gives 1.5, and a negative count
            // gives a negative fraction.
            get { return AlertValue > 0 ? CurrentValue / AlertValue : 0; }
        }
    }
}
