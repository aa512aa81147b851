// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerAction<T>, an action attached to one element
// that a trigger invokes with the event's parameter.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
        }

        public void Detach()
        {
            AssociatedObject = null;
        }

        protected abstract void Invoke(object parameter);
    }
}
