/*
 * Base view model for an instrument subsystem panel, exposing its controller and a start/stop
 * command. Controller status events are marshalled to the dispatcher of the constructing thread,
 * then raise a Controller change and re-query the command. The plasma, vacuum and cone subclasses
 * only supply their display labels.
 */
using System;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Instrument;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.InstrumentWindow
{
	internal abstract class InstrumentViewModel : ViewModel
	{
		private readonly Dispatcher _dispatcher;

		public InstrumentViewModel(IInstrumentController controller)
		{
			// The dispatcher of the constructing thread is captured, so these view models must be
			// created on the UI thread for the marshalling to reach it.
			_dispatcher = Dispatcher.CurrentDispatcher;
			Controller = controller;
			StartOrStopCommand = new DelegateCommand(Controller.StartOrStop, CanStartOrStop);
			Controller.StatusChanged +=
				(sender, e) =>
				{
					if (_dispatcher.CheckAccess())
					{
						Controller_StatusChanged(sender, e);
					}
					else
					{
						// Invoke is synchronous, so the controller's event call waits until the UI
						// has handled the status change.
						_dispatcher.Invoke(new Action(() => Controller_StatusChanged(sender, e)));
					}
				};
		}

		public IInstrumentController Controller { get; private set; }
		public abstract string NameLabel { get; }

		public DelegateCommand StartOrStopCommand { get; private set; }

		protected bool CanStartOrStop()        
		{
			return Controller.CanStartOrStop;
		}

		private void Controller_StatusChanged(object sender, EventArgs e)
		{
			// Raising a change for Controller itself makes bindings to any Controller sub-property
			// re-read their values.
			RaisePropertyChanged(() => Controller);
			StartOrStopCommand.RaiseCanExecuteChanged();
		}
	}

    internal class PlasmaViewModel : InstrumentViewModel
    {
        public PlasmaViewModel(IInstrumentController controller)
			: base(controller)
		{
		}

		public override string NameLabel
		{
			get { return Resources.PlasmaLabel; }
		}
    }

    internal class VacuumViewModel : InstrumentViewModel
    {
        public VacuumViewModel(IInstrumentController controller)
            : base(controller)
		{
		}

		public override string NameLabel
		{
			get { return Resources.VacuumLabel; }
		}
    }

	internal class ConeViewModel : InstrumentViewModel
	{
		public ConeViewModel(IInstrumentController controller)
			: base(controller)
		{
		}

		public override string NameLabel
		{
			get { return Resources.ConeLabel; }
		}
	}
}
