/*
 * Shows a collection of element view models in a templated list box and keeps the selected one in
 * ActiveElement. ApplyElementsSource finds the list box named PART_ElementsContainer in the
 * template and wires it up. It runs both when the template is applied and whenever ElementsSource
 * changes, so the list ends up bound whichever of the two happens first. If the template has no
 * such list box, the properties still hold values but nothing is shown or selected.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CommonControls.PeriodicTable.ViewModel;

namespace CommonControls.PeriodicTable
{
	[TemplatePart(Name = "PART_ElementsContainer", Type = typeof(ListBox))]
	public class PeriodicTable : ContentControl
    {
        public static readonly DependencyProperty ElementsSourceProperty =
            DependencyProperty.Register("ElementsSource", typeof(IEnumerable<ElementViewModel>), typeof(PeriodicTable), new UIPropertyMetadata(null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                ((PeriodicTable)d).ApplyElementsSource();
            }));

        public static readonly DependencyProperty ActiveElementProperty = DependencyProperty.Register("ActiveElement", typeof(ElementViewModel), typeof(PeriodicTable), new UIPropertyMetadata(null));

        static PeriodicTable()
        {
            // Makes WPF look up this control's default style, and so its template, by the
            // PeriodicTable type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PeriodicTable), new FrameworkPropertyMetadata(typeof(PeriodicTable)));
        }

        public IEnumerable<ElementViewModel> ElementsSource
        {
            get { return (IEnumerable<ElementViewModel>)GetValue(ElementsSourceProperty); }
            set { SetValue(ElementsSourceProperty, value); }
        }

        public ElementViewModel ActiveElement
        {
            get { return (ElementViewModel)GetValue(ActiveElementProperty); }
            set { SetValue(ActiveElementProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ApplyElementsSource();
        }

        private void ApplyElementsSource()
        {
            var elementsContainer = GetTemplateChild("PART_ElementsContainer") as ListBox;

            if (elementsContainer != null)
            {
                // The binding holds the current collection object itself, so a newly assigned
                // ElementsSource reaches the list only through the property-changed callback that
                // calls this method again.
                elementsContainer.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = ElementsSource });
                elementsContainer.SelectionMode = SelectionMode.Single;
                // Two-way, so a click in the list sets ActiveElement, and setting ActiveElement
                // from code selects that item.
                elementsContainer.SetBinding(Selector.SelectedItemProperty, new Binding { Source = this, Path = new PropertyPath(ActiveElementProperty), Mode = BindingMode.TwoWay });
                elementsContainer.ToolTip = Strings.PeriodicTableSelectedItemTT;
            }
        }
    }
}
