/*
 * Trigger action that passes the trigger's own event argument unchanged to a bound ICommand,
 * running it only when the command exists and CanExecute accepts that argument.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class InvokeNativeParameterCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
                        typeof(ICommand), typeof(InvokeNativeParameterCommandAction), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            // With no command bound, or CanExecute returning false, the trigger is silently
            // ignored.
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
