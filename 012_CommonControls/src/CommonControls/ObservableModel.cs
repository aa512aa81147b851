/*
 * Raises PropertyChanged for derived models. The expression overload reads a property name from a
 * lambda and passes it to the string overload, which wraps the name in event args for the base
 * raiser.
 */
namespace CommonControls 
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public abstract class ObservableModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected delegate void PropertyChangedDelegate(object sender, string propertyName);

        #endregion INotifyPropertyChanged Members

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying the event to a local keeps the null check and the call on the same delegate,
            // even if a handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null) handler(sender, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The lambda body must be a plain member access such as () =&gt; Title; any other body
        /// makes the cast throw InvalidCastException.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> expression)
        {
            var e = (MemberExpression)expression.Body;
            OnPropertyChanged(e.Member.Name);
        }
    }
    
}
