// Stand-in for System.Windows.Interactivity (Blend SDK): InvokeCommandAction, which executes its Command (bound on
// the element's DataContext) each time its trigger fires, when the command can execute.
using System.Windows.Input;

namespace System.Windows.Interactivity
{
    public sealed class InvokeCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(InvokeCommandAction), new FrameworkPropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var command = Command;
            if (AssociatedObject != null && command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
