/*
 * Base class for view models. It adds Prism change notifications and keeps the dispatcher of the
 * thread that constructs the view model, so work can be marshalled to it.
 */
using System.Windows.Threading;
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels
{
    public abstract class ViewModel : NotificationObject
    {
        private readonly Dispatcher _dispatcher;

        public ViewModel()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }
    }
}
