using System.Windows;

namespace CommonControls
{
    /// <summary>
    /// As a Freezable declared in resources it inherits the DataContext, so Data can carry a
    /// binding to elements outside the visual tree.
    /// </summary>
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable
        /// <summary>
        /// Freezable needs this to create copies of the right type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        #endregion

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

    }
}
