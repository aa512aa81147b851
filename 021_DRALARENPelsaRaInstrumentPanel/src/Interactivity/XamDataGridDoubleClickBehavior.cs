using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DataPresenterGrid = Infragistics.Windows.DataPresenter.XamDataGrid;

namespace DRALAREN.PelsaRa.InstrumentPanel.Interactivity
{
    /// <summary>
    /// This behavior will forward the mouse double click event to the ClickedCmd command
    /// </summary>
    internal class XamDataGridDoubleClickBehavior : Behavior<DataPresenterGrid>
    {
        DataPresenterGrid Grid
        {
            get { return this.AssociatedObject; }
        }

        //Dependency Property: For receiving ActionCommand
        public static readonly DependencyProperty ClickedCmdProperty =
            DependencyProperty.Register("ClickedCmd", typeof(ICommand),
                                        typeof(XamDataGridDoubleClickBehavior),
                                        null);

        public ICommand ClickedCmd
        {
            get { return (ICommand)GetValue(ClickedCmdProperty); }
            set { SetValue(ClickedCmdProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The handler is never detached, so the behavior keeps the grid subscribed for its
            // lifetime.
            this.Grid.MouseDoubleClick += this.Grid_MouseDoubleClick;
        }

        // The MouseDoubleClick here will capture everything double clicked,
        // The context ojbect must be used to distinct different item type
        private void Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The cast assumes the source is a FrameworkElement; other element types throw an
            // InvalidCastException here.
            var clickedParameter = (FrameworkElement)e.OriginalSource;
            // Double clicks on headers and blank areas also arrive here, so the command receives
            // whatever data context was hit and must check its type.
            if (clickedParameter.DataContext != null)
            {
                // Called without CanExecute and with no null check, so ClickedCmd must be bound
                // before a double click.
                this.ClickedCmd.Execute(clickedParameter.DataContext);
            }
        }
    }
}
