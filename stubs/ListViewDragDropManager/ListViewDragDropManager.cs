// Stand-in for the third-party WPF ListViewDragDropManager helper: lets the user drag the items of a
// ListView with the mouse and raises ProcessDrop with the item's old and new index; the handler
// moves the item. Plain WPF, runs on Windows only.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil
{
    /// <summary>
    /// This stub shows no drag adorner under the mouse while dragging, unlike the third-party
    /// helper, which shows one unless ShowDragAdorner is turned off.
    /// </summary>
    public class ListViewDragDropManager<T> where T : class
    {
        private readonly ListView _listView;
        private Point _dragStart;
        private int _dragIndex = -1;

        public ListViewDragDropManager(ListView listView)
        {
            _listView = listView;
            _listView.AllowDrop = true;
            _listView.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            _listView.PreviewMouseMove += OnPreviewMouseMove;
            _listView.DragOver += OnDragOver;
            _listView.Drop += OnDrop;
        }

        public event EventHandler<ProcessDropEventArgs<T>> ProcessDrop;

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(_listView);
            _dragIndex = IndexUnder(e.OriginalSource as DependencyObject);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || _dragIndex < 0)
                return;

            var offset = e.GetPosition(_listView) - _dragStart;
            if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            var item = _listView.Items[_dragIndex] as T;
            _dragIndex = -1;
            if (item != null)
                DragDrop.DoDragDrop(_listView, new DataObject(typeof(T), item), DragDropEffects.Move);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(typeof(T)) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            var item = e.Data.GetData(typeof(T)) as T;
            if (item == null)
                return;

            // Dropped below the last item (or on empty space) means the end of the list.
            var newIndex = IndexUnder(e.OriginalSource as DependencyObject);
            if (newIndex < 0)
                newIndex = _listView.Items.Count - 1;

            e.Effects = DragDropEffects.Move;
            var handler = ProcessDrop;
            // With no ProcessDrop handler this stub moves nothing; the third-party helper then
            // moves the item itself in its ObservableCollection items source.
            if (handler != null)
                handler(this, new ProcessDropEventArgs<T>(_listView.Items.IndexOf(item), newIndex));
        }

        private int IndexUnder(DependencyObject element)
        {
            while (element != null && !(element is ListViewItem))
                element = VisualTreeHelper.GetParent(element);
            return element == null ? -1 : _listView.ItemContainerGenerator.IndexFromContainer(element);
        }
    }
}
