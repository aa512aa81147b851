using System.Windows;

namespace CommonControls.UIHelpers
{
    /// <summary>
    /// A parameter whose value comes from a binding (set by BindableParameterExtension), for places
    /// that take a plain value, such as a converter parameter. TargetProperty names the property
    /// the parameter is meant for.
    /// </summary>
    public class BindableParameter : Freezable
    {
        public static readonly DependencyProperty ParameterProperty = DependencyProperty.Register(
            "Parameter", typeof(object), typeof(BindableParameter), new UIPropertyMetadata(null));

        public DependencyProperty TargetProperty { get; set; }

        public object Parameter
        {
            get { return GetValue(ParameterProperty); }
            set { SetValue(ParameterProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BindableParameter();
        }
    }
}
