/*
 * Holds one custom maintenance entry: a component, a description and two integer thresholds. Each
 * setter stores its value and raises a change notification, which makes a bound view re-query the
 * IDataErrorInfo indexer for that property. The indexer checks each property on its own. Text
 * fields must not be blank. Both thresholds must be non-negative, and AlertValue must be at least
 * AlertWarningValue.
 */
using System;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using System.Linq.Expressions;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    class CustomMaintenanceViewModel : ViewModel, System.ComponentModel.IDataErrorInfo
    {
        public CustomMaintenanceViewModel()
        {
        }

        private string _component;
        public string Component
        {
            get
            {
                return this._component;
            }
            set
            {
                this._component = value;
                RaisePropertyChanged(() => this.Component);
            }
        }

        private string _description;
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
                RaisePropertyChanged(() => this.Description);
            }
        }

        private int _alertValue;
        public int AlertValue
        {
            get
            {
                return this._alertValue;
            }
            set
            {
                this._alertValue = value;
                RaisePropertyChanged(() => this.AlertValue);
            }
        }

        private int _alertWarningValue;
        public int AlertWarningValue
        {
            get
            {
                return this._alertWarningValue;
            }
            set
            {
                this._alertWarningValue = value;
                RaisePropertyChanged(() => this.AlertWarningValue);
            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns the error text for the named property, or null when it is valid; any property
        /// name not listed here is always valid. Example: with AlertValue 5 and AlertWarningValue
        /// 8, both thresholds return the ordering error; with AlertValue -1, the non-negative error
        /// wins, because it is checked first.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "Component")
                {
                    if (String.IsNullOrWhiteSpace(this.Component))
                        return Resources.CustomMaintenanceComponentError;

                } else if (columnName == "Description")
                {
                    if (String.IsNullOrWhiteSpace(this.Description))
                        return Resources.CustomMaintenanceDescriptionError;


                }
                else if (columnName == "AlertValue")
                {
                    if (this.AlertValue < 0)
                        return Resources.CustomMaintenanceAlertValueError;
                    if(this.AlertValue < this.AlertWarningValue)
                        return Resources.CustomMaintenanceAlertInfoError;

                }
                else if (columnName == "AlertWarningValue")
                {
                    // Repeats the AlertValue checks from the warning side, so one ordering error
                    // appears on both fields, and a negative warning value is reported before any
                    // ordering error.
                    if (this.AlertWarningValue < 0)
                        return Resources.CustomMaintenanceAlertValueError;
                        if(this.AlertValue < this.AlertWarningValue)
                            return Resources.CustomMaintenanceAlertInfoError;
                }
                return null;
            }
        }

        /// <summary>
        /// The object-level error is always null; every error is reported per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion
    }
}
