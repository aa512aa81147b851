/*
 * An ICommand that hands execution and the enable check to supplied delegates. It forwards change
 * subscriptions to CommandManager.RequerySuggested and remembers them, so Dispose can detach them
 * all.
 */
namespace CommonControls 
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Input;

	public class RelayCommand : ICommand, IDisposable
	{
		private readonly Action<object> _execute;
		private readonly List<EventHandler> _canExecuteSubscribers = new List<EventHandler>();
		private readonly Predicate<object> _canExecute;

		public RelayCommand(Action<object> execute) : this(execute, null)
		{
		}

		/// <summary>
		/// execute is required. canExecute may be null, in which case CanExecute always returns
		/// true.
		/// </summary>
		public RelayCommand(Action<object> execute, Predicate<object> canExecute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException("execute");
			}

			this._execute = execute;
			this._canExecute = canExecute;
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Iterates a copy because each removal runs the remove accessor, which also deletes
			// the handler from the tracked list.
			new List<EventHandler>(this._canExecuteSubscribers).ForEach(h => this.CanExecuteChanged -= h);
			this._canExecuteSubscribers.Clear();
		}

		#endregion

		#region ICommand Members

		[System.Diagnostics.DebuggerStepThrough]
		public bool CanExecute(object parameter)
		{
			return this._canExecute == null || this._canExecute(parameter);
		}

		public event EventHandler CanExecuteChanged
		{
			add
			{
				// Subscribers are notified through WPF's RequerySuggested, so they re-query
				// CanExecute without the command raising anything itself.
				CommandManager.RequerySuggested += value;
				this._canExecuteSubscribers.Add(value);
			}
			remove
			{
				CommandManager.RequerySuggested -= value;
				this._canExecuteSubscribers.Remove(value);
			}
		}

		public void Execute(object parameter)
		{
			this._execute(parameter);
		}

		#endregion
	}
}
