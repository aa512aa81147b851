// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerAction<T>, an action attached to the element of
// its trigger, which invokes it with the event's argument.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : AttachedObject
    {
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        internal override void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
        }

        internal override void Detach()
        {
            AssociatedObject = null;
        }
    }
}
