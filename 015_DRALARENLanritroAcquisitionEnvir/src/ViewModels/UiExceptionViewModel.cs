using System.Collections.Generic;
using CommonControls;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    /// <summary>
    /// A view model that reports its data errors through IDataErrorInfo and also keeps the errors
    /// the view met while writing to it (a value its binding could not convert), by binding path.
    /// Each path counts once per binding that reported it, so an add and a remove pair up.
    /// </summary>
    public abstract class UiExceptionViewModel : ObservableTestableModel
    {
        private readonly List<string> _uiExceptions = new List<string>();

        public abstract bool HasDataError { get; }

        public bool HasUiError
        {
            get { return _uiExceptions.Count > 0; }
        }

        public void AddUiException(string path)
        {
            _uiExceptions.Add(path);
            OnPropertyChanged("HasUiError");
        }

        public void RemoveUiException(string path)
        {
            if (_uiExceptions.Remove(path))
                OnPropertyChanged("HasUiError");
        }
    }
}
