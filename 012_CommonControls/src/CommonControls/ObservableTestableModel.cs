/*
 * Abstract base that joins property-change notification with IDataErrorInfo, so derived models
 * supply whole-object and per-property validation messages.
 */
namespace CommonControls
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public abstract class ObservableTestableModel : ObservableModel, IDataErrorInfo
    {
        #region IDataErrorInfo Members

        public abstract string Error { get; }

        public abstract string this[string columnName] { get; }

        #endregion IDataErrorInfo Members
    }
}
