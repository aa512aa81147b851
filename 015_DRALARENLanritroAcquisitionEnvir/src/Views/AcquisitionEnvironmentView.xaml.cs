/*
 * Hosts three item lists and gives each one drag-and-drop reordering once the view has loaded. It
 * can also move focus off an edited text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Views
{
    public partial class AcquisitionEnvironmentView
    {
        /// <summary>
        /// Drag-and-drop handler for the inner list of DrcAcqEnvListView, created in OnLoaded and
        /// null until then.
        /// </summary>
        private ListViewDragDropManager<AcqEnvItemViewModel> _drcListViewDragDropManager;
        public ListViewDragDropManager<AcqEnvItemViewModel> DrcListViewDragDropManager { get { return _drcListViewDragDropManager; } }

        private ListViewDragDropManager<AcqEnvItemViewModel> _kedListViewDragDropManager;
        public ListViewDragDropManager<AcqEnvItemViewModel> KedListViewDragDropManager { get { return _kedListViewDragDropManager; } }

        private ListViewDragDropManager<AcqEnvItemViewModel> _stdListViewDragDropManager;
        public ListViewDragDropManager<AcqEnvItemViewModel> StdListViewDragDropManager { get { return _stdListViewDragDropManager; } }

        public AcquisitionEnvironmentView()
        {
            // The handler is attached before InitializeComponent, so it is ready for the first
            // Loaded event.
            Loaded += OnLoaded;
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can fire again when the view is re-added to the visual tree. The three
            // managers are created together, so this check stops a second set from being attached
            // to the same lists.
            if (_drcListViewDragDropManager == null && _kedListViewDragDropManager == null)
            {
                _drcListViewDragDropManager = new ListViewDragDropManager<AcqEnvItemViewModel>(DrcAcqEnvListView.ListView);
                _kedListViewDragDropManager = new ListViewDragDropManager<AcqEnvItemViewModel>(KedAcqEnvListView.ListView);
                _stdListViewDragDropManager = new ListViewDragDropManager<AcqEnvItemViewModel>(StdAcqEnvListView.ListView);
            }
        }

        /// <summary>
        /// Moves keyboard focus from a focused TextBox to the next element, so a binding that
        /// updates on lost focus pushes its text. Nothing happens if no TextBox has focus.
        /// </summary>
        public void ForceCleanup()
        {
            var request = new TraversalRequest(FocusNavigationDirection.Next);
            var textBox = FocusManager.GetFocusedElement(this) as TextBox;
            if (textBox != null) textBox.MoveFocus(request);
        }
    }
}
