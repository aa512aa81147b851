/*
 * Base for section views whose grid columns are built at run time from the data. It owns the
 * column list, the list of highlighted columns and the command fired when columns are clicked;
 * subclasses decide how columns are built and what a click means. Columns are rebuilt on every
 * change of the performance check view, and the highlighted columns follow the statistics
 * selection.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.ObjectModel;
using CommonControls;
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.LogBook.Controls;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using DRALAREN.PelsaRa.LogBook.Utility;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public abstract class DynamicColumnsViewModel : LogBookSectionSubViewModel
    {
        public DynamicColumnsViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel)
        {
            Columns = new ObservableCollection<GridColumnDefinition>();
            SelectedColumns = new ObservableCollection<GridColumnSelectionDefinition>();
            ColumnSelectedCommand = new DelegateCommand<ColumnSelectedEventArgs>(ColumnSelected);
            SectionViewModel.StatisticsViewModel.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            // This calls the subclass override while the base constructor runs, before the
            // subclass constructor body, so the override can rely only on field initializers.
            UpdateColumns();
        }
        public ObservableCollection<GridColumnDefinition> Columns { get; private set; }

        public ObservableCollection<GridColumnSelectionDefinition> SelectedColumns { get; private set; }

        public DelegateCommand<ColumnSelectedEventArgs> ColumnSelectedCommand { get; private set; }

        /// <summary>
        /// Any change to the set of performance checks, including a reset, rebuilds the column
        /// list.
        /// </summary>
        protected override void PerformanceChecksView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateColumns();
        }

        protected abstract void UpdateColumns();

        /// <summary>
        /// Receives the names of clicked columns; subclasses turn these into statistics selections.
        /// </summary>
        protected abstract void ColumnSelected(ColumnSelectedEventArgs e);

        protected virtual void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only selections whose Column belongs to this section are mirrored. They are matched
            // to definitions by column name, and a new definition carries the item's brush.
            CollectionSynchronizer<SelectionItem, GridColumnSelectionDefinition>.Sync(
                SectionViewModel.StatisticsViewModel.SelectedItems.Where(x => Columns.Contains(x.Column)).ToList(),
                SelectedColumns,
                (item, column) => item.Column.Name == column.Name,
                item =>
                {
                    return new GridColumnSelectionDefinition()
                               {
                                   Name = item.Column.Name,
                                   Brush = item.Brush,
                               };
                },
                null);
        }
    }

    public class GridColumnDefinition
    {
        public GridColumnDefinition()
        {
            // Columns are selectable unless a subclass turns it off; CustomizeCellStyle starts
            // false.
            Selectable = true;
        }

        public string Name
        {
            get;
            set;
        }

        public string Header
        {
            get;
            set;
        }

        public string ValuePath
        {
            get;
            set;
        }

        public bool Selectable
        {
            get;
            set;
        }

        public bool CustomizeCellStyle
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Names a highlighted column and the brush of the statistics item that highlights it.
    /// </summary>
    public class GridColumnSelectionDefinition
    {
        public string Name { get; set; }

        public System.Windows.Media.Brush Brush { get; set; }
    }
}
