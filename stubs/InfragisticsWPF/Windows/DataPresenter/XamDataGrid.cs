// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.XamDataGrid): the data grid, its records,
// selection and commands. Commands run through the grid's own command bindings.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : DataPresenterBase
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(IEnumerable), typeof(XamDataGrid), new FrameworkPropertyMetadata(null));

        public XamDataGrid()
        {
            Records = new RecordCollection();
            ViewableRecords = new RecordCollection();
            RecordManager = new RecordManager();
            SelectedItems = new SelectedItemHolder();
        }

        public event EventHandler<InitializeRecordEventArgs> InitializeRecord;

        public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging;

        public event EventHandler<EditModeValidationErrorEventArgs> EditModeValidationError;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public RecordCollection Records { get; private set; }

        public RecordCollection ViewableRecords { get; private set; }

        public RecordManager RecordManager { get; private set; }

        public SelectedItemHolder SelectedItems { get; private set; }

        public Cell ActiveCell { get; set; }

        public object ActiveDataItem { get; set; }

        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;

        public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenter;

        public System.Collections.ObjectModel.ObservableCollection<FieldLayout> FieldLayouts { get; } =
            new System.Collections.ObjectModel.ObservableCollection<FieldLayout>();

        public FieldLayoutSettings FieldLayoutSettings { get; set; } = new FieldLayoutSettings();

        /// <summary>
        /// The record that shows the data item, or null.
        /// </summary>
        public DataRecord GetRecordFromDataItem(object dataItem, bool recursive)
        {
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
            if (!command.CanExecute(null, this))
            {
                return false;
            }

            command.Execute(null, this);
            return true;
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
