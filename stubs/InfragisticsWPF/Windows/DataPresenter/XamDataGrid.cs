// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.XamDataGrid): the data grid, its records,
// selection and commands. Its look is WPF's own DataGrid, its one visual child: one row a DataSource item (a
// DataRecord each in Records), columns generated from the items' properties (check boxes for bool ones, editable
// where the property can be set) and the fields of its first field layout as further columns, each cell a
// CellValuePresenter with the field's style; a source whose view cannot edit its items shows them read-only.
// Rows selected in the DataGrid are the selected records and the other way round, each change raising
// SelectedItemsChanged; the row of the current cell is the active data item (bindable); a press on a field's
// cell first asks SelectedItemsChanging to select the field. Commands run through the grid's own command
// bindings (ending an edit commits it).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : DataPresenterBase
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(IEnumerable), typeof(XamDataGrid), new FrameworkPropertyMetadata(null, OnDataSourceChanged));

        public static readonly DependencyProperty ActiveDataItemProperty = DependencyProperty.Register(
            "ActiveDataItem", typeof(object), typeof(XamDataGrid), new FrameworkPropertyMetadata(null));

        private readonly DataGrid _dataGrid = new DataGrid { AutoGenerateColumns = true, CanUserAddRows = false, CanUserDeleteRows = false };
        private bool _synchronizing;

        public XamDataGrid()
        {
            Records = new RecordCollection();
            ViewableRecords = new RecordCollection();
            RecordManager = new RecordManager();
            SelectedItems = new SelectedItemHolder();

            AddVisualChild(_dataGrid);
            _dataGrid.SelectionChanged += OnDataGridSelectionChanged;
            _dataGrid.CurrentCellChanged += (sender, e) => ActiveDataItem = _dataGrid.CurrentItem ?? ActiveDataItem;
            SelectedItems.Records.CollectionChanged += OnSelectedRecordsChanged;
            FieldLayouts.CollectionChanged += OnFieldLayoutsChanged;
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnAnyMouseLeftButtonDown), true);

            // Each of the three bound commands only commits the DataGrid's current row edit. They
            // are not told apart here as they are in Infragistics.
            ExecutedRoutedEventHandler commit = (sender, e) => _dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.EndEditModeAndAcceptChanges, commit));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.EndEditModeAndCommitRecord, commit));
            CommandBindings.Add(new CommandBinding(DataPresenterCommands.CommitChangesToAllRecords, commit));
        }

        public event EventHandler<InitializeRecordEventArgs> InitializeRecord;

        public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public RecordCollection Records { get; private set; }

        public RecordCollection ViewableRecords { get; private set; }

        public RecordManager RecordManager { get; private set; }

        public SelectedItemHolder SelectedItems { get; private set; }

        /// <summary>
        /// A plain property here: setting it activates no cell and moves no focus. In Infragistics,
        /// setting ActiveCell makes that cell active.
        /// </summary>
        public Cell ActiveCell { get; set; }

        public object ActiveDataItem
        {
            get { return GetValue(ActiveDataItemProperty); }
            set { SetValue(ActiveDataItemProperty, value); }
        }

        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;

        public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenter;

        public System.Collections.ObjectModel.ObservableCollection<FieldLayout> FieldLayouts { get; } =
            new System.Collections.ObjectModel.ObservableCollection<FieldLayout>();

        /// <summary>
        /// Nothing in this stub reads these settings, so SelectionTypeRecord None still leaves rows
        /// selectable in the DataGrid. Infragistics would turn record selection off.
        /// </summary>
        public FieldLayoutSettings FieldLayoutSettings { get; set; } = new FieldLayoutSettings();

        /// <summary>
        /// The record that shows the data item, or null.
        /// </summary>
        public DataRecord GetRecordFromDataItem(object dataItem, bool recursive)
        {
            // The recursive argument is ignored: only the top-level Records are scanned, comparing
            // data items with Equals. Infragistics also searches child records when it is true.
            foreach (Record record in Records)
            {
                DataRecord dataRecord = record as DataRecord;
                if (dataRecord != null && Equals(dataRecord.DataItem, dataItem))
                {
                    return dataRecord;
                }
            }

            return null;
        }

        protected virtual void OnInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
        {
            if (InitializeCellValuePresenter != null)
            {
                InitializeCellValuePresenter(this, args);
            }
        }

        public bool ExecuteCommand(RoutedCommand command)
        {
            // Only the three commit commands have bindings on the grid. StartEditMode,
            // ClearCellContents and the Cell moves therefore find none, unless an ancestor binds
            // them, so CanExecute is false and this returns false without acting. Infragistics
            // performs those commands.
            if (!command.CanExecute(null, this))
            {
                return false;
            }

            command.Execute(null, this);
            return true;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _dataGrid;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _dataGrid.Measure(constraint);
            return _dataGrid.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _dataGrid.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (XamDataGrid)d;
            if (e.OldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= grid.OnDataSourceCollectionChanged;
            }

            if (e.NewValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += grid.OnDataSourceCollectionChanged;
            }

            grid.LoadRecords();
            grid._dataGrid.IsReadOnly = !(CollectionViewSource.GetDefaultView(e.NewValue) is IEditableCollectionView);
            grid._dataGrid.ItemsSource = (IEnumerable)e.NewValue;
        }

        private void OnDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadRecords();
        }

        /// <summary>
        /// One record a data item, in the source's order; an item keeps its record.
        /// </summary>
        private void LoadRecords()
        {
            var items = DataSource == null ? new object[0] : DataSource.Cast<object>().ToArray();
            var records = items.Select(item => GetRecordFromDataItem(item, false) ?? new DataRecord { DataItem = item }).ToList();
            Records.Clear();
            ViewableRecords.Clear();
            RecordManager.Sorted.Clear();
            for (var i = 0; i < records.Count; i++)
            {
                records[i].Index = i;
                Records.Add(records[i]);
                ViewableRecords.Add(records[i]);
                RecordManager.Sorted.Add(records[i]);
                if (InitializeRecord != null)
                {
                    InitializeRecord(this, new InitializeRecordEventArgs(records[i]));
                }
            }
        }

        private void OnDataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_synchronizing || e.OriginalSource != _dataGrid)
            {
                return;
            }

            _synchronizing = true;
            SelectedItems.Records.Clear();
            foreach (var record in _dataGrid.SelectedItems.Cast<object>().Select(item => GetRecordFromDataItem(item, false)).Where(r => r != null))
            {
                SelectedItems.Records.Add(record);
            }

            _synchronizing = false;
            RaiseSelectedItemsChanged();
        }

        private void OnSelectedRecordsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_synchronizing)
            {
                return;
            }

            _synchronizing = true;
            _dataGrid.SelectedItems.Clear();
            foreach (var record in SelectedItems.Records.OfType<DataRecord>())
            {
                _dataGrid.SelectedItems.Add(record.DataItem);
            }

            _synchronizing = false;
            RaiseSelectedItemsChanged();
        }

        private void RaiseSelectedItemsChanged()
        {
            if (SelectedItemsChanged != null)
            {
                SelectedItemsChanged(this, new SelectedItemsChangedEventArgs());
            }
        }

        /// <summary>
        /// The DataGrid's cells take the press; the grid hears of it as it would without them, and a press on a
        /// field's cell asks to select the field.
        /// </summary>
        private void OnAnyMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Handled)
            {
                OnMouseLeftButtonDown(e);
            }

            var cell = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), true) as CellValuePresenter;
            if (cell != null && cell.Field != null)
            {
                var selection = new SelectedItemHolder();
                selection.Fields.Add(cell.Field);
                var args = new SelectedItemsChangingEventArgs(selection);
                if (SelectedItemsChanging != null)
                {
                    SelectedItemsChanging(this, args);
                }

                if (!args.Cancel)
                {
                    SelectedItems.Fields.Clear();
                    SelectedItems.Fields.Add(cell.Field);
                }
            }
        }

        private void OnFieldLayoutsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (FieldLayout layout in FieldLayouts)
            {
                layout.Fields.CollectionChanged -= OnFieldsChanged;
                layout.Fields.CollectionChanged += OnFieldsChanged;
            }

            OnFieldsChanged(sender, e);
        }

        /// <summary>
        /// The first layout's fields become the columns after the generated ones.
        /// </summary>
        private void OnFieldsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var column in _dataGrid.Columns.OfType<FieldColumn>().ToList())
            {
                _dataGrid.Columns.Remove(column);
            }

            // Only the first layout's fields become columns here, for every item. Infragistics can
            // give items of different types their own layouts.
            if (FieldLayouts.Count > 0)
            {
                foreach (var field in FieldLayouts[0].Fields)
                {
                    _dataGrid.Columns.Add(new FieldColumn(this, field));
                }
            }
        }

        /// <summary>
        /// A field's column: each cell a CellValuePresenter showing the field's value of the row's data item.
        /// </summary>
        private class FieldColumn : DataGridColumn
        {
            private readonly XamDataGrid _grid;
            private readonly Field _field;

            public FieldColumn(XamDataGrid grid, Field field)
            {
                _grid = grid;
                _field = field;
                Header = field.Label ?? field.Name;
                IsReadOnly = true;
            }

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            {
                var unbound = _field as UnboundField;
                var presenter = new CellValuePresenter
                {
                    Field = _field,
                    Record = _grid.GetRecordFromDataItem(dataItem, false),
                    Style = _field.Settings.CellValuePresenterStyle
                };
                presenter.SetBinding(ContentControl.ContentProperty, new Binding(unbound != null ? unbound.BindingPath.Path : _field.Name) { Source = dataItem });
                _grid.OnInitializeCellValuePresenter(new InitializeCellValuePresenterEventArgs(presenter));
                return presenter;
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                return GenerateElement(cell, dataItem);
            }
        }
    }

    public static class DataPresenterCommands
    {
        public static readonly RoutedCommand ClearCellContents = new RoutedCommand("ClearCellContents", typeof(XamDataGrid));
        public static readonly RoutedCommand StartEditMode = new RoutedCommand("StartEditMode", typeof(XamDataGrid));
        public static readonly RoutedCommand CommitChangesToAllRecords = new RoutedCommand("CommitChangesToAllRecords", typeof(XamDataGrid));
        public static readonly RoutedCommand EndEditModeAndAcceptChanges = new RoutedCommand("EndEditModeAndAcceptChanges", typeof(XamDataGrid));
        public static readonly RoutedCommand EndEditModeAndCommitRecord = new RoutedCommand("EndEditModeAndCommitRecord", typeof(XamDataGrid));
        public static readonly RoutedCommand CellAbove = new RoutedCommand("CellAbove", typeof(XamDataGrid));
        public static readonly RoutedCommand CellBelow = new RoutedCommand("CellBelow", typeof(XamDataGrid));
        public static readonly RoutedCommand CellLeft = new RoutedCommand("CellLeft", typeof(XamDataGrid));
        public static readonly RoutedCommand CellRight = new RoutedCommand("CellRight", typeof(XamDataGrid));
    }

    public class CellValuePresenter : ContentControl
    {
        public DataRecord Record { get; set; }

        public Field Field { get; set; }
    }

    public class DataRecordPresenter : ContentControl
    {
        public DataRecord DataRecord { get; set; }
    }
}
