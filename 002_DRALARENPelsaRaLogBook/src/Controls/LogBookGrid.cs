/*
 * Extends an Infragistics XamDataGrid with three linked features: a two-way link between the
 * bindable SelectedDataItems list and the grid's selected records, columns generated at runtime
 * from a ColumnsSource collection, and column selection shown through cell borders and reported by
 * a bubbling ColumnSelected routed event. Each feature watches its bound collection for
 * INotifyCollectionChanged notifications and moves its handler when the property is replaced. Most
 * rebuild work waits until the control is loaded. The Loaded handler then builds the dynamic
 * columns, applies column selection and pushes SelectedDataItems into the grid, in that order.
 * Left clicks that would select fields become column-selection events, and right clicks and the
 * Delete key get custom handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using DRALAREN.PelsaRa.LogBook.Utility;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Input;

namespace DRALAREN.PelsaRa.LogBook.Controls
{
   /// <summary>
   /// LogBookGrid provides some specific functionality that is not provided
   /// by default XamDataGrid and mainly due to data synchronization problems.
   /// So some methods in XamDataGrid class have been overridden, thus we
   /// could be able to trace and customize all events and properties.
   /// </summary>
   public class LogBookGrid : XamDataGrid
   {
      #region static public poperty/field

      // Using a DependencyProperty as the backing store for SelectedDataItems.  This enables animation, styling, binding, etc...
      public static DependencyProperty SelectedDataItemsProperty = DependencyProperty.Register("SelectedDataItems",
         typeof(IList),
         typeof(LogBookGrid),
         new PropertyMetadata(null, SelectedDataItemsPropertyChanged));
      #endregion

      #region Properties
      /// <summary>
      /// Gets or Sets the selected data items of the log grid.
      /// </summary>
      public IList SelectedDataItems
      {
         // Returns whatever list is bound, which may or may not be observable; it is null until
         // something is assigned.
         get { return (IList)GetValue(SelectedDataItemsProperty); }
         set { SetValue(SelectedDataItemsProperty, value); }
      }
      #endregion
      #region Property Changed

      /// <summary>
      /// Static change callback registered in the metadata above; it forwards the new and old lists
      /// to the instance handler.
      /// </summary>
      static private void SelectedDataItemsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
         var logBook = sender as LogBookGrid;
         if (logBook != null)
            logBook.OnSelectedDataItemsChanged(args.NewValue as IList, args.OldValue as IList);
      }
      /// <summary>
      /// Observable selected data items.
      /// </summary>
      private INotifyCollectionChanged InteralObservableSelectedDataItems
      {
         // Null whenever the bound list does not raise change notifications, so every caller
         // checks it before attaching or detaching handlers.
         get { return SelectedDataItems as INotifyCollectionChanged; }
      }

      /// <summary>
      /// Handle selected data items changed event.
      /// </summary>
      /// <param name="newValue">New data items.</param>
      /// <param name="oldValue">Old data items.</param>
      private void OnSelectedDataItemsChanged(IList newValue, IList oldValue)
      {
         // Before loading, the grid records may not exist yet, so this step is skipped; the Loaded
         // handler calls InitializeSelectedRecords later. A null new list leaves the current grid
         // selection as it is.
         if (IsLoaded && newValue != null)
            InitializeSelectedRecords(newValue);

         // The old list is unhooked so that later edits to a list no longer bound here do not
         // drive this grid's selection.
         if (oldValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)oldValue).CollectionChanged -= SelectedDataItems_CollectionChanged;

         if (newValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)newValue).CollectionChanged += SelectedDataItems_CollectionChanged;
      }

      /// <summary>
      /// Synchronizes grid selectedItemCollection with the data items.
      /// </summary>
      private void InitializeSelectedRecords(IList selectedDataItems)
      {
         // The grid's selection handler is detached while records are rewritten, so
         // LogBook_SelectedItemsChanged does not write back into the list being read here. This
         // method is the only place that attaches that handler, and the detach-then-attach pattern
         // keeps it subscribed exactly once.
         SelectedItemsChanged -= LogBook_SelectedItemsChanged;

         // The grid selection is rebuilt from scratch on every call, so the bound list is the
         // source of truth for which records are selected.
         SelectedItems.Records.Clear();

         // With an empty or null list, the selection stays cleared and ActiveDataItem is left
         // unchanged. Example: the list [A, B, C] selects the records for A, B and C and makes C
         // the active item.
         if (selectedDataItems != null && selectedDataItems.Count > 0)
         {
            foreach (var item in selectedDataItems)
            {
               // Items with no matching record come back null and are skipped, but the last list
               // item still becomes ActiveDataItem.
               var record = GetRecordFromDataItem(item, false);
               // The Contains check means an item listed twice selects its record only once.
               if (!SelectedItems.Records.Contains(record) && record != null)
                  SelectedItems.Records.Add(record);
            }

            // current selected can be set to last item selection in selection collection
            ActiveDataItem = selectedDataItems[selectedDataItems.Count - 1];
         }

         // Reattached last. On the first call from Loaded, this is where the handler is first
         // subscribed.
         SelectedItemsChanged += LogBook_SelectedItemsChanged;
      }

      /// <summary>
      /// This methods handles the event when the observable SelectedDataItems
      /// get altered, we would synchronized them to select the grid records.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void SelectedDataItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Every kind of change (add, remove, reset) leads to a full rebuild from the current
         // list, whatever the event arguments say.
         InitializeSelectedRecords(SelectedDataItems);
      }

      /// <summary>
      /// Handles grid selected items changed event, we will mannually synchronize our DataSource collection
      /// with the selected items.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void LogBook_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
      {
         // With no bound list, grid selection changes are not mirrored anywhere.
         if (SelectedDataItems != null)
         {
            // The collection listener is detached so that the Add and RemoveAt calls below do not
            // re-enter SelectedDataItems_CollectionChanged and rebuild the grid selection in the
            // middle of this update.
            if (InteralObservableSelectedDataItems != null)
               InteralObservableSelectedDataItems.CollectionChanged -= SelectedDataItems_CollectionChanged;
            //for newly selected data records, we will add them to the DataSource collection
            foreach (var record in this.SelectedItems.Records)
            {
               // Only DataRecords carry a data item. Selected records of any other type are
               // ignored here and, in the removal pass below, count as matching nothing.
               if (record is DataRecord)
               {
                  var item = (record as DataRecord).DataItem;

                  // This linear Contains check keeps the list free of duplicates. Its cost grows
                  // with both the selection size and the list size.
                  if (!SelectedDataItems.Cast<object>().Contains(item))
                     SelectedDataItems.Add(item);
               }
            }

            //for removed items, we will remove them from the DataSource collection
            for (var i = SelectedDataItems.Count - 1; i >= 0; i--)
            {
               // The loop runs backwards so that RemoveAt does not shift entries not yet visited.
               // Example: list [A, B, C] with grid records for A and C gives i=2 keep C, i=1
               // remove B, i=0 keep A, leaving [A, C]. Items are matched by reference equality on
               // object.
               if (!SelectedItems.Records.OfType<DataRecord>().Any(x => x.DataItem == SelectedDataItems[i]))
                  SelectedDataItems.RemoveAt(i);
            }
            // The listener is restored only after both passes, so the edits above caused no
            // rebuild.
            if (InteralObservableSelectedDataItems != null)
               InteralObservableSelectedDataItems.CollectionChanged += SelectedDataItems_CollectionChanged;
         }
      }

      /// <summary>
      /// Handles the collection changed event for the DataSource, here we will make sure
      /// selected data source and selected data items are sychronized all the time such as
      /// removing or clearing all selected data items.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnDataSourceCollectionChange(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Keeps SelectedDataItems a subset of the data source when source items go away. It does
         // nothing when no selection list is bound.
         if (SelectedDataItems != null)
         {
            // make sure all unexisting items in DataSource would be removed from SelectedDataItems
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
               // The source is copied once so each Contains test runs against a fixed snapshot.
               // The ToList on the next line collects the items to drop before any Remove, so the
               // list is not changed while it is being enumerated. Example: source [A, C] and
               // selection [A, B] leaves selection [A].
               var source = DataSource.Cast<object>().ToList();
               foreach (var data in SelectedDataItems.Cast<object>().Where(x => !source.Contains(x)).ToList())
                  SelectedDataItems.Remove(data);
            }
               // or only remove data items loosely from SelectedDataItems
            else if (e.OldItems != null)
            {
               // Any action that carries OldItems removes those items from the selection. Add
               // actions have no OldItems and change nothing.
               foreach (var oldItem in e.OldItems)
                  SelectedDataItems.Remove(oldItem);
            }
         }
      }
      #endregion

      #region fields

      /// <summary>
      /// Set on left button down and cleared on button up or when the SelectedItemsChanging handler
      /// consumes it, so only a left-button press can turn a field selection into a ColumnSelected
      /// event.
      /// </summary>
      private bool _triggerSelChangeFromMouseLeftButtonDown = false;

      #endregion

      #region Constructor

      public LogBookGrid()
      {
         // Initialize a default value
         DynamicColumnStartIndex = 0;

         // Order matters: dynamic columns are built first, so column selection can then reach
         // their cells, and records are selected last against the finished layout.
         Loaded += (sender, e) =>
         {
            UpdateDynamicColumns();
            UpdateColumnSelection();
            InitializeSelectedRecords(SelectedDataItems);
         };

         this.SelectedItemsChanging += LogBookGrid_SelectedItemsChanging;
         // Together with the OnInitializeCellValuePresenter override, this applies column
         // selection to each cell presenter as the grid creates it, covering cells realized after
         // UpdateColumnSelection has run.
         this.InitializeCellValuePresenter += LogBookGrid_InitializeCellValuePresenter;
      }

      #endregion

      #region OverridenMethods
      // when when right mouse is clicked, we need to manually sychronize the selection
      // of records, otherwise data records are always disappear
      protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
      {
         // we should always make sure the selection of row records is enabled.
         if (FieldLayoutSettings.SelectionTypeRecord == Infragistics.Windows.Controls.SelectionType.None)
            return;

         // The base right-button handler is never called. Instead, the element under the pointer
         // is walked up the visual tree to find the row it belongs to.
         DependencyObject origSource = e.OriginalSource as DependencyObject;

         while (origSource != null)
         {
            // A click inside a column header ends the walk and leaves the selection untouched.
            if (origSource is HeaderPresenter)
               return;

            if (origSource is DataRecordPresenter)
            {
               DataRecord record = (origSource as DataRecordPresenter).DataRecord;

               // A right click on an already selected record keeps the whole current selection. A
               // right click on an unselected record with a data item replaces the selection with
               // that record alone.
               if (record != null && record.DataItem != null && !SelectedItems.Records.Contains(record))
               {
                  SelectedItems.Records.Clear();
                  SelectedItems.Records.Add(record);
               }

               // The walk stops at the first row presenter found, whether or not the selection
               // changed.
               break;
            }

            origSource = VisualTreeHelper.GetParent(origSource);
         }
      }
      protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
      {
         // The flag is set before the base call, so it is already true when base click processing
         // raises SelectedItemsChanging.
         _triggerSelChangeFromMouseLeftButtonDown = true;
         base.OnMouseLeftButtonDown(e);
      }

      protected override void OnKeyUp(KeyEventArgs e)
      {
         base.OnKeyUp(e);

         // Base handling runs first. On Delete, CanExecute is queried with null, while Execute
         // receives the bound SelectedDataItems list itself.
         if (e.Key == Key.Delete && ManuallyDeleteRecordCommand != null && ManuallyDeleteRecordCommand.CanExecute(null))
            ManuallyDeleteRecordCommand.Execute(this.SelectedDataItems);
      }
      protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
      {
         // Cleared before the base call, so a selection change raised during the release is not
         // treated as a click.
         _triggerSelChangeFromMouseLeftButtonDown = false;
         base.OnMouseLeftButtonUp(e);
      }

      // have to override the change of the DataSource to implement
      // the synchronization of DataSource and selecteddataitems
      protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
      {
         base.OnPropertyChanged(e);

         // Only DataSource changes need extra work: the collection listener moves from the old
         // source to the new one, so OnDataSourceCollectionChange follows the current source.
         if (e.Property == DataPresenterBase.DataSourceProperty)
         {
            if (e.OldValue is INotifyCollectionChanged)
               (e.OldValue as INotifyCollectionChanged).CollectionChanged -= OnDataSourceCollectionChange;

            if (e.NewValue != null && e.NewValue is INotifyCollectionChanged)
               (e.NewValue as INotifyCollectionChanged).CollectionChanged += OnDataSourceCollectionChange;
         }
      }
      #endregion

      #region DynamicColumns
      /// <summary>
      /// Gets/sets the first dynamic column index.
      /// </summary>
      public uint DynamicColumnStartIndex { get; set; }

      /// <summary>
      /// Attached marker set on every generated field. A non-empty value is how
      /// ClearAllDynamicColumns and ColumnsSource_ColumnsChanged tell generated fields from
      /// declared ones, and it holds the name used to find a column again on removal.
      /// </summary>
      public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.RegisterAttached("ColumnName",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null));

      /// <summary>
      /// Gets the name of the column.
      /// </summary>
      public static string GetColumnName(DependencyObject obj)
      {
         return (string)obj.GetValue(ColumnNameProperty);
      }

      /// <summary>
      /// Sets the name of the column.
      /// </summary>
      public static void SetColumnName(DependencyObject obj, string value)
      {
         obj.SetValue(ColumnNameProperty, value);
      }


      /// <summary>
      /// Each item describes one dynamic column. Its properties are read by reflection through the
      /// path properties below.
      /// </summary>
      public static readonly DependencyProperty ColumnsSourceProperty = DependencyProperty.Register("ColumnsSource",
         typeof(IEnumerable),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnColumnsSourceChanged));

      /// <summary>
      /// Gets/sets the source for inserted columns.
      /// </summary>
      public IEnumerable ColumnsSource
      {
         get { return (IEnumerable)GetValue(ColumnsSourceProperty); }
         set { SetValue(ColumnsSourceProperty, value); }
      }

      /// <summary>
      /// Required. The named property on each column item must hold a string, which becomes the
      /// field name and the marker value.
      /// </summary>
      public static readonly DependencyProperty ColumnNamePathProperty = DependencyProperty.Register("ColumnNamePath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnColumnNamePathChanged));

      /// <summary>
      /// Get/set the column name property path which would be used to get property value
      /// from source used to uniquely identify every column.
      /// </summary>
      public string ColumnNamePath
      {
         get { return (string)GetValue(ColumnNamePathProperty); }
         set { SetValue(ColumnNamePathProperty, value); }
      }

      /// <summary>
      /// Required. The named property must hold a string, which is used as the field's binding path
      /// into each record's data item.
      /// </summary>
      public static readonly DependencyProperty ColumnValueBindingPathProperty = DependencyProperty.Register("ColumnValueBindingPath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnColumnValueBindingPathChanged));

      /// <summary>
      /// Gets/sets the column value binding path property path.
      /// </summary>
      public string ColumnValueBindingPath
      {
         get { return (string)GetValue(ColumnValueBindingPathProperty); }
         set { SetValue(ColumnValueBindingPathProperty, value); }
      }

      /// <summary>
      /// Required. The named property must hold a string, which is shown as the column header.
      /// </summary>
      public static readonly DependencyProperty ColumnHeaderPathProperty = DependencyProperty.Register("ColumnHeaderPath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnColumnHeaderPathChanged));

      /// <summary>
      /// Gets/sets the column header path property path.
      /// </summary>
      public string ColumnHeaderPath
      {
         get { return (string)GetValue(ColumnHeaderPathProperty); }
         set { SetValue(ColumnHeaderPathProperty, value); }
      }

      /// <summary>
      /// Optional, with no change callback, because it is only read when a click is processed. When
      /// set, the named property must be a bool; when empty, every dynamic column is selectable.
      /// </summary>
      public static readonly DependencyProperty ColumnSelectablePathProperty = DependencyProperty.Register("ColumnSelectablePath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null));

      /// <summary>
      /// Gets/sets the column selectable property path.
      /// </summary>
      public string ColumnSelectablePath
      {
         get { return (string)GetValue(ColumnSelectablePathProperty); }
         set { SetValue(ColumnSelectablePathProperty, value); }
      }

      /// <summary>
      /// Optional. When set, the named property must be a bool; true keeps the grid's default cell
      /// presenter instead of the SelectableFieldCellControl template.
      /// </summary>
      public static readonly DependencyProperty ColumnCustomizeCellStylePathProperty = DependencyProperty.Register("ColumnCustomizeCellStylePath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnColumnCustomizeCellStylePathChanged));

      /// <summary>
      /// Gets/sets the column customize cell style path.
      /// </summary>
      public string ColumnCustomizeCellStylePath
      {
         get { return (string)GetValue(ColumnCustomizeCellStylePathProperty); }
         set { SetValue(ColumnCustomizeCellStylePathProperty, value); }
      }

      private static void OnColumnsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         LogBookGrid grid = d as LogBookGrid;

         if (grid != null)
            grid.OnColumnsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
      }

      /// <summary>
      /// Each path change rebuilds the whole set of dynamic columns, which does nothing until the
      /// required paths are all set and the grid is loaded.
      /// </summary>
      private static void OnColumnNamePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateDynamicColumns();
      }

      private static void OnColumnValueBindingPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateDynamicColumns();
      }

      private static void OnColumnHeaderPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateDynamicColumns();
      }

      private static void OnColumnCustomizeCellStylePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateDynamicColumns();
      }

      public object ContextMenuDataItem { get; set; }

      /// <summary>
      /// Full rebuild: all generated fields are removed, then one field is inserted per
      /// ColumnsSource item, in source order.
      /// </summary>
      private void UpdateDynamicColumns()
      {
         // The selectable path and the custom style path are optional and do not block the
         // rebuild.
         if (!IsLoaded || ColumnsSource == null || string.IsNullOrEmpty(ColumnNamePath) || string.IsNullOrEmpty(ColumnValueBindingPath) || string.IsNullOrEmpty(ColumnHeaderPath))
            return;

         FieldLayout layout = null;

         // Dynamic columns live only in the first field layout; one is created when the grid has
         // none yet.
         if (FieldLayouts.Count == 0)
         {
            layout = new FieldLayout();
            FieldLayouts.Add(layout);
         }
         else
            layout = FieldLayouts[0];

         // Clearing first means that repeated rebuilds never duplicate columns.
         ClearAllDynamicColumns(layout);

         int i = 0;

         foreach (var columnSourceItem in ColumnsSource)
         {
            // Example: with DynamicColumnStartIndex 2 and three source items, the fields are
            // inserted at positions 2, 3 and 4, after the first two existing fields.
            int columnInsertIndex = (int)DynamicColumnStartIndex + i++;

            layout.Fields.Insert(columnInsertIndex,
            GenerateDynamicColumn(this, columnSourceItem));
         }
      }

      /// <summary>
      /// Removes every field with a non-empty ColumnName marker. The matches are collected with
      /// ToList before any removal, so the field collection is not changed while it is being
      /// enumerated.
      /// </summary>
      private static void ClearAllDynamicColumns(FieldLayout layout)
      {
         // remove all the fields which are dynamically generated earlier
         foreach (var field in layout.Fields.Where(x => !string.IsNullOrEmpty(LogBookGrid.GetColumnName(x))).ToList())
            layout.Fields.Remove(field);
      }

      private void OnColumnsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
      {
         // Rebuilds for the new source first, then moves the change listener from the old
         // collection to the new one.
         UpdateDynamicColumns();

         if (oldValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)oldValue).CollectionChanged -= ColumnsSource_ColumnsChanged;

         if (newValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)newValue).CollectionChanged += ColumnsSource_ColumnsChanged;
      }

      private void ColumnsSource_ColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Applies incremental changes instead of a full rebuild. Unlike UpdateDynamicColumns it
         // does not check IsLoaded, but it needs an existing layout.
         if (string.IsNullOrEmpty(ColumnNamePath) || string.IsNullOrEmpty(ColumnValueBindingPath) || string.IsNullOrEmpty(ColumnHeaderPath) || FieldLayouts.Count == 0)
            return;

         var layout = FieldLayouts[0];

         if (e.Action == NotifyCollectionChangedAction.Add)
         {
            // New columns go after the existing generated ones, which assumes those sit together
            // from the start index on. Example: start index 2 with three generated fields gives
            // the first new column position 5, the next 6.
            int i = layout.Fields.Where(x => !string.IsNullOrEmpty(LogBookGrid.GetColumnName(x))).Count();
            int columnInsertIndex = (int)DynamicColumnStartIndex + i;

            foreach (var columnSourceItem in e.NewItems)
            {
               layout.Fields.Insert(columnInsertIndex++,
                  GenerateDynamicColumn(this, columnSourceItem));
            }
         }
         else if (e.Action == NotifyCollectionChangedAction.Remove)
         {
            foreach (var columnSourceItem in e.OldItems)
            {
               // The removed item's name property is turned into a string with ToString and
               // compared with each field's marker. A field with no match is simply left alone.
               var dynamicColumn = layout.Fields.FirstOrDefault(x => LogBookGrid.GetColumnName(x) == ReflectionUtility.GetProperty(columnSourceItem, ColumnNamePath).ToString());

               if (dynamicColumn != null)
                  layout.Fields.Remove(dynamicColumn);
            }
         }
         else if (e.Action == NotifyCollectionChangedAction.Reset)
         {
            // Reset only removes the generated columns; none are created again here. Replace and
            // Move actions change no columns.
            ClearAllDynamicColumns(layout);
         }
      }

      /// <summary>
      /// Builds one unbound field from a column item. The three path properties must yield strings,
      /// or the casts throw.
      /// </summary>
      private static UnboundField GenerateDynamicColumn(LogBookGrid grid, Object columnSourceItem)
      {
         string colName = (string)ReflectionUtility.GetProperty(columnSourceItem, grid.ColumnNamePath);
         string colValueBindingPath = (string)ReflectionUtility.GetProperty(columnSourceItem, grid.ColumnValueBindingPath);
         string colHeaderDisplay = (string)ReflectionUtility.GetProperty(columnSourceItem, grid.ColumnHeaderPath);

         UnboundField field = new UnboundField();
         // The source item is kept on the field so that the click handler can later read
         // ColumnSelectablePath from it, and a non-null Tag is how that handler recognises dynamic
         // columns.
         field.Tag = columnSourceItem;
         field.Name = colName;
         field.Label = colHeaderDisplay;
         field.BindingPath = new System.Windows.PropertyPath(colValueBindingPath);

         bool ncustomizeColumnCellStyle = false;
         // The cast requires the configured property to hold a bool.
         if (!string.IsNullOrEmpty(grid.ColumnCustomizeCellStylePath))
            ncustomizeColumnCellStyle = (bool)ReflectionUtility.GetProperty(columnSourceItem, grid.ColumnCustomizeCellStylePath);

         if (!ncustomizeColumnCellStyle)
         {
            // we use SelectableFieldControl as ControlTemplate for performance consideration,
            // ControlTemplate is compiled while ContentControl is unoptimized interpreted template.
            FrameworkElementFactory ffactory = new FrameworkElementFactory(typeof(SelectableFieldCellControl));

            // These template bindings pass the presenter's content, border thickness and border
            // brush through to SelectableFieldCellControl, so the cell still shows its value and
            // the presenter's border.
            ffactory.SetBinding(ContentControl.ContentProperty, new Binding("Content") { RelativeSource = RelativeSource.TemplatedParent });
            ffactory.SetBinding(Control.BorderThicknessProperty, new Binding("BorderThickness") { RelativeSource = RelativeSource.TemplatedParent });
            ffactory.SetBinding(Control.BorderBrushProperty, new Binding("BorderBrush") { RelativeSource = RelativeSource.TemplatedParent });

            ControlTemplate vtemplate = new ControlTemplate();
            vtemplate.VisualTree = ffactory;
            // The style is set only on this field's settings, so declared columns keep their
            // normal cell presenters.
            Style vstyle = new Style(typeof(CellValuePresenter));
            vstyle.Setters.Add(new Setter(Control.TemplateProperty, vtemplate));

            field.Settings.CellValuePresenterStyle = vstyle;
         }

         // The marker must be set for ClearAllDynamicColumns and the Remove handling to find this
         // field again.
         SetColumnName(field, colName);

         return field;
      }
      #endregion


      #region Column Selection

      /// <summary>
      /// Items describing the columns to show as selected. The name and brush of each item are read
      /// through the two path properties below.
      /// </summary>
      public IEnumerable SelectedColumns
      {
         get { return (IEnumerable)GetValue(SelectedColumnsProperty); }
         set { SetValue(SelectedColumnsProperty, value); }
      }

      public static readonly DependencyProperty SelectedColumnsProperty = DependencyProperty.Register("SelectedColumns",
         typeof(IEnumerable),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnSelectedColumnsChanged));

      public string SelectedColumnNamePath
      {
         get { return (string)GetValue(SelectedColumnNamePathProperty); }
         set { SetValue(SelectedColumnNamePathProperty, value); }
      }

      public static readonly DependencyProperty SelectedColumnNamePathProperty = DependencyProperty.Register("SelectedColumnNamePath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnSelectedColumnNamePathChanged));

      public string SelectedColumnBrushPath
      {
         get { return (string)GetValue(SelectedColumnBrushPathProperty); }
         set { SetValue(SelectedColumnBrushPathProperty, value); }
      }

      public static readonly DependencyProperty SelectedColumnBrushPathProperty = DependencyProperty.Register("SelectedColumnBrushPath",
         typeof(string),
         typeof(LogBookGrid),
         new UIPropertyMetadata(null, OnSelectedColumnBrushPathChanged));

      /// <summary>
      /// Reapplies selection to the visible cells, then moves the collection listener so that later
      /// edits also reapply it.
      /// </summary>
      private static void OnSelectedColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         LogBookGrid grid = (LogBookGrid)d;
         grid.UpdateColumnSelection();

         if (e.OldValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= grid.SelectedColumns_CollectionChanged;

         if (e.NewValue is INotifyCollectionChanged)
            ((INotifyCollectionChanged)e.NewValue).CollectionChanged += grid.SelectedColumns_CollectionChanged;
      }

      private static void OnSelectedColumnNamePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateColumnSelection();
      }

      private static void OnSelectedColumnBrushPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((LogBookGrid)d).UpdateColumnSelection();
      }

      #endregion

      #region ManualDelete

      /// <summary>
      /// Executed from OnKeyUp when Delete is released and the command allows it.
      /// </summary>
      public ICommand ManuallyDeleteRecordCommand
      {
         get { return (ICommand)GetValue(ManuallyDeleteRecordCommandProperty); }
         set { SetValue(ManuallyDeleteRecordCommandProperty, value); }
      }

      public static readonly DependencyProperty ManuallyDeleteRecordCommandProperty = DependencyProperty.Register("ManuallyDeleteRecordCommand",
         typeof(ICommand),
         typeof(LogBookGrid));
      #endregion

      #region Column Selected event

      /// <summary>
      /// Bubbling routed event carrying the names of columns to select and to unselect after a
      /// click.
      /// </summary>
      public event ColumnSelectedEventHandler ColumnSelected
      {
         add { AddHandler(ColumnSelectedEvent, value); }
         remove { RemoveHandler(ColumnSelectedEvent, value); }
      }

      public static readonly RoutedEvent ColumnSelectedEvent = EventManager.RegisterRoutedEvent("ColumnSelected",
         RoutingStrategy.Bubble,
         typeof(ColumnSelectedEventHandler),
         typeof(LogBookGrid));

      /// <summary>
      /// Pairs a selected column's name with the brush used for its cells' border.
      /// </summary>
      class ColumnSelectionDefinition
      {
         public string Name { get; set; }
         public Brush Brush { get; set; }
      }

      /// <summary>
      /// The names are copied into lists so handlers receive fixed snapshots rather than lazy
      /// queries over the dictionary built by the caller.
      /// </summary>
      private void RaiseColumnSelectedEvent(IEnumerable<string> selectedColumnNames, IEnumerable<string> unselectedColumnNames)
      {
         var args = new ColumnSelectedEventArgs(ColumnSelectedEvent)
         {
            SelectedColumnNames = new List<string>(selectedColumnNames),
            UnselectedColumnNames = new List<string>(unselectedColumnNames)
         };

         RaiseEvent(args);
      }

      #endregion

      protected override void OnInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
      {
         // Null definitions make UpdateColumnCellSelection read the current SelectedColumns for
         // this single cell.
         base.OnInitializeCellValuePresenter(args);

         // initialize cell selection with column selections
         UpdateColumnCellSelection(args.CellValuePresenter, null);
      }

      /// <summary>
      /// Applies column selection to every cell presenter currently in the visual tree. Each call
      /// to GetAllColumnSelectionDefinitions returns a lazy query, so the shared definitions are
      /// read again for each cell.
      /// </summary>
      private void UpdateColumnSelection()
      {
         if (!IsLoaded || SelectedColumns == null || string.IsNullOrEmpty(SelectedColumnNamePath) || string.IsNullOrEmpty(SelectedColumnBrushPath))
            return;

         var columnSelectDefs = GetAllColumnSelectionDefinitions();

         // sometimes when we dynamically generate virtual columns, it takes some time
         // for XamDataGrid to render them, thus we walk the visual tree to get exactly the
         // visual tree objects, we also can use doevents here but poor performance.
         foreach (var cell in this.GetAllVisualTreeObjects<CellValuePresenter>(this))
            UpdateColumnCellSelection(cell, columnSelectDefs);
      }

      /// <summary>
      /// Depth-first walk using an explicit stack. A match is returned without searching its
      /// children. Results are produced lazily, and children are visited in reverse index order
      /// because they are pushed in order.
      /// </summary>
      private IEnumerable<T> GetAllVisualTreeObjects<T>(DependencyObject root) where T : FrameworkElement
      {// depth-first
         var stack = new Stack<DependencyObject>();

         stack.Push(root);

         while (stack.Count > 0)
         {
            DependencyObject current = stack.Pop();

            if (current is T)
            {
               yield return (T)current;
            }
            else
            {
               int cnt = VisualTreeHelper.GetChildrenCount(current);

               for (int i = 0; i < cnt; i++)
               {
                  var child = VisualTreeHelper.GetChild(current, i);
                  stack.Push(child);
               }
            }
         }
      }

      /// <summary>
      /// Returns an empty sequence until SelectedColumns and both paths are set. The name property
      /// must hold a string and the brush property a Brush, or the casts throw when the query is
      /// enumerated.
      /// </summary>
      private IEnumerable<ColumnSelectionDefinition> GetAllColumnSelectionDefinitions()
      {
         if (SelectedColumns == null || string.IsNullOrEmpty(SelectedColumnNamePath) || string.IsNullOrEmpty(SelectedColumnBrushPath))
            return Enumerable.Empty<ColumnSelectionDefinition>();

         return SelectedColumns.Cast<object>().Select(x => new ColumnSelectionDefinition()
         {
            Name = (string)ReflectionUtility.GetProperty(x, SelectedColumnNamePath),
            Brush = (Brush)ReflectionUtility.GetProperty(x, SelectedColumnBrushPath)
         });
      }

      /// <summary>
      /// Example: definitions [{Name "Temp", Brush red}] mark a "Temp" cell as selected with a red
      /// border, and clear the selection flag on cells of every other field.
      /// </summary>
      private void UpdateColumnCellSelection(CellValuePresenter cell, IEnumerable<ColumnSelectionDefinition> definitions)
      {
         if (definitions == null)
            definitions = GetAllColumnSelectionDefinitions();

         var field = cell.Field;

         // Matching is by field name. If several definitions share a name, the first one wins.
         var def = definitions.FirstOrDefault(x => x.Name == field.Name);

         // Cells of unmatched fields are set to false explicitly, so a column removed from
         // SelectedColumns loses its highlight.
         if (def == null)
            SelectableFieldCellControl.SetColumnSelected(cell, false);
         else
         {
            SelectableFieldCellControl.SetColumnSelected(cell, true);
            SelectableFieldCellControl.SetSelectedBorderBrush(cell, def.Brush);
         }
      }

      // This event will be triggered when clicking on a grid cell
      private void LogBookGrid_SelectedItemsChanging(object sender, SelectedItemsChangingEventArgs e)
      {
         var selectedFields = e.NewSelection.Fields;

         if (selectedFields == null || selectedFields.Count == 0)
            return;

         // Any selection that includes fields is always cancelled, so the grid never keeps a field
         // selection. It only becomes a ColumnSelected event when the change came from a
         // left-button press.
         e.Cancel = true;

         if (!_triggerSelChangeFromMouseLeftButtonDown)
            return;

         // The flag is consumed, so a single press raises at most one event.
         _triggerSelChangeFromMouseLeftButtonDown = false;

         // Names in SelectedColumns must be unique, because ToDictionary throws on duplicate keys.
         var columnSelectionDefs = GetAllColumnSelectionDefinitions().ToDictionary(x => x.Name);

         // Only fields with a Tag, meaning generated columns, count. When ColumnSelectablePath is
         // set, the source item's bool at that path must also be true.
         var allColumnNames = selectedFields.Cast<Field>().Where(field => field.Tag != null ? string.IsNullOrEmpty(ColumnSelectablePath) || (bool)ReflectionUtility.GetProperty(field.Tag, ColumnSelectablePath) : false).Select(field => field.Name);

         // Clicked columns toggle. Example: with "A" already selected, a click covering A and B
         // gives selected [B] and unselected [A]. This grid does not change SelectedColumns
         // itself; borders change only when the bound collection changes.
         var newlySelectedColumnNames = allColumnNames.Where(x => !columnSelectionDefs.ContainsKey(x));
         var newlyDeselectedColumnNames = allColumnNames.Where(x => columnSelectionDefs.ContainsKey(x));

         // The event is raised whenever at least one selectable column was clicked.
         if (allColumnNames.Count() > 0 || newlyDeselectedColumnNames.Count() > 0)
            RaiseColumnSelectedEvent(newlySelectedColumnNames, newlyDeselectedColumnNames);
      }

      private void LogBookGrid_InitializeCellValuePresenter(object sender, InitializeCellValuePresenterEventArgs e)
      {
         UpdateColumnCellSelection(e.CellValuePresenter, null);
      }

      /// <summary>
      /// Any change to the selected-columns collection reapplies selection to every visible cell.
      /// </summary>
      private void SelectedColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         UpdateColumnSelection();
      }
   }
}
