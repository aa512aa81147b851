/*
 * Attached properties that make an element push one chosen bound property to its source when
 * Return is pressed, and optionally drop keyboard focus afterwards. Setting
 * UpdatePropertySourceWhenEnterPressed hooks PreviewKeyDown on a UIElement. On Return,
 * DoUpdateSource reads the same attached value back from the event source and updates that
 * binding. If RemoveKeyboardFocusOnEnterPressed is true on that source, it then clears keyboard
 * focus.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace CommonControls.UIHelpers
{
    public static class InputBindingsManager
    {
        /// <summary>
        /// Holds the DependencyProperty whose binding is updated, for example TextBox.TextProperty;
        /// null means no key handling.
        /// </summary>
        public static readonly DependencyProperty UpdatePropertySourceWhenEnterPressedProperty =
            DependencyProperty.RegisterAttached(
            "UpdatePropertySourceWhenEnterPressed", typeof(DependencyProperty), typeof(InputBindingsManager),
                new PropertyMetadata(null, OnUpdatePropertySourceWhenEnterPressedPropertyChanged));

        public static readonly DependencyProperty RemoveKeyboardFocusOnEnterPressedProperty =
            DependencyProperty.RegisterAttached(
            "RemoveKeyboardFocusOnEnterPressed", typeof(bool), typeof(InputBindingsManager), new UIPropertyMetadata(false));


        public static bool GetRemoveKeyboardFocusOnEnterPressed(DependencyObject obj)
        {
            return (bool)obj.GetValue(RemoveKeyboardFocusOnEnterPressedProperty);
        }

        public static void SetRemoveKeyboardFocusOnEnterPressed(DependencyObject obj, bool value)
        {
            obj.SetValue(RemoveKeyboardFocusOnEnterPressedProperty, value);
        }

        public static void SetUpdatePropertySourceWhenEnterPressed(DependencyObject dp, DependencyProperty value)
        {
            dp.SetValue(UpdatePropertySourceWhenEnterPressedProperty, value);
        }

        public static DependencyProperty GetUpdatePropertySourceWhenEnterPressed(DependencyObject dp)
        {
            return (DependencyProperty)dp.GetValue(UpdatePropertySourceWhenEnterPressedProperty);
        }

        #region Private Methods

        private static void OnUpdatePropertySourceWhenEnterPressedPropertyChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            var element = dp as UIElement;
            if (element == null)
            {
                return;
            }

            // Unhooking before hooking leaves exactly one handler when the value changes from one
            // property to another, and none when it is set back to null.
            if (e.OldValue != null)
            {
                element.PreviewKeyDown -= HandlePreviewKeyDown;
            }
            if (e.NewValue != null)
            {
                element.PreviewKeyDown += HandlePreviewKeyDown;
            }
        }

        private static void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The event is not marked handled, so Return still reaches the element and its other
            // handlers.
            if (e.Key == Key.Return)
            {
                DoUpdateSource(e.Source);
            }
        }

        private static void DoUpdateSource(object source)
        {
            // The property is read from e.Source, not from the element holding the handler; if the
            // event's source has no property set, nothing happens.
            var property = GetUpdatePropertySourceWhenEnterPressed(source as DependencyObject);
            if (property == null)
            {
                return;
            }

            var elt = source as UIElement;
            if (elt == null)
            {
                return;
            }

            var binding = BindingOperations.GetBindingExpression(elt, property);
            if (binding != null)
            {
                // Copies the target's current value to the binding source now, without waiting for
                // the binding's own update trigger.
                binding.UpdateSource();
            }

            var dependencyObject = source as DependencyObject;
            if (dependencyObject != null && GetRemoveKeyboardFocusOnEnterPressed(dependencyObject))
            {
                // Remove keyboard focus since that is only desired when the value is entered
                Keyboard.ClearFocus();
            }
        }
        #endregion
    }
}
