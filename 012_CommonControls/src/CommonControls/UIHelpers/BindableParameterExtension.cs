/*
 * A markup extension that yields a BindableParameter pairing a dependency property with a binding,
 * so XAML can supply the parameter's value through a binding.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace CommonControls.UIHelpers
{
    [MarkupExtensionReturnType(typeof(BindableParameter))]
    public class BindableParameterExtension : MarkupExtension
    {
        public DependencyProperty TargetProperty { get; set; }
        public Binding Binding { get; set; }

        public BindableParameterExtension(DependencyProperty property)
        {
            TargetProperty = property;
        }

        public BindableParameterExtension()
        {
        }
         /// <summary>
         /// Builds a new BindableParameter on every evaluation and applies Binding to its
         /// ParameterProperty; Binding must be set, since SetBinding rejects null.
         /// </summary>
         public override Object ProvideValue(IServiceProvider serviceProvider)
         {
            var bindableParameter = new BindableParameter();
            BindingOperations.SetBinding(bindableParameter, BindableParameter.ParameterProperty, Binding);
            bindableParameter.TargetProperty = TargetProperty;
            
            return bindableParameter;
         }
    }
}
