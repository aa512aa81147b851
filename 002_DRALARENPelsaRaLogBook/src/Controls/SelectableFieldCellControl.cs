/*
 * Content control whose template switches between the CellSelected and CellUnselected visual
 * states. ColumnSelected is an inherited attached property, so setting it on an ancestor reaches
 * every cell beneath it. A change to it or to IsExcludedFromSelection, or a newly applied
 * template, re-evaluates the state through UpdateStates. SelectedBorderBrush also inherits,
 * letting one brush set higher in the tree reach all cells.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DRALAREN.PelsaRa.LogBook.Controls
{
    [TemplateVisualState(Name = "CellSelected", GroupName = "CellSelectionStates")]
    [TemplateVisualState(Name = "CellUnselected", GroupName = "CellSelectionStates")]
    internal class SelectableFieldCellControl : ContentControl
    {
        #region Attached Properties

        public static readonly DependencyProperty ColumnSelectedProperty;
        public static readonly DependencyProperty IsExcludedFromSelectionProperty;
        public static readonly DependencyProperty SelectedBorderBrushProperty;

        #endregion

        static SelectableFieldCellControl()
        {
            // Because the value inherits, the callback fires on each descendant that picks it up,
            // and only cells of this type react.
            ColumnSelectedProperty = DependencyProperty.RegisterAttached("ColumnSelected", typeof(bool), typeof(SelectableFieldCellControl), new FrameworkPropertyMetadata(false, OnColumnSelectedChanged) { Inherits = true });
            IsExcludedFromSelectionProperty = DependencyProperty.Register("IsExcludedFromSelection", typeof(bool), typeof(SelectableFieldCellControl), new UIPropertyMetadata(false, OnIsExcludedFromSelectionChanged));
            // Defaults to dark blue unless an ancestor sets another brush.
            SelectedBorderBrushProperty = DependencyProperty.RegisterAttached("SelectedBorderBrush", typeof(Brush), typeof(SelectableFieldCellControl), new FrameworkPropertyMetadata(Brushes.DarkBlue) { Inherits = true });

            // Points the default style lookup at this type, so the theme style for it supplies the
            // template that defines the two states.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectableFieldCellControl),
                new FrameworkPropertyMetadata(typeof(SelectableFieldCellControl)));
        }

        #region Accessors

        public static bool GetColumnSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(ColumnSelectedProperty);
        }
        public static void SetColumnSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(ColumnSelectedProperty, value);
        }

        public bool IsExcludedFromSelection
        {
            get { return (bool)GetValue(IsExcludedFromSelectionProperty); }
            set { SetValue(IsExcludedFromSelectionProperty, value); }
        }

        public static Brush GetSelectedBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SelectedBorderBrushProperty);
        }
        public static void SetSelectedBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(SelectedBorderBrushProperty, value);
        }
        #endregion

        private static void OnColumnSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SelectableFieldCellControl)
            {
                ((SelectableFieldCellControl)d).UpdateStates(true);
            }
        }
        private static void OnIsExcludedFromSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SelectableFieldCellControl)
            {
                ((SelectableFieldCellControl)d).UpdateStates(true);
            }
        }

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Applies the current state to a freshly created template without transitions, so the
            // cell shows its state at once rather than animating into it.
            UpdateStates(false);
        }
        #endregion

        private void UpdateStates(bool useTransitions)
        {
            // Selected only when the column is selected and the cell is not excluded; any other
            // combination shows CellUnselected.
            if (GetColumnSelected(this) && !IsExcludedFromSelection)
            {
                VisualStateManager.GoToState(this, "CellSelected", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "CellUnselected", useTransitions);
            }
        }
    }
}
