// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerAction<T>, an action attached to the element of
// its trigger, which invokes it with the event's argument. A Freezable, so that bindings on it see the element's
// DataContext.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : Freezable, IAttachedObject
    {
        internal abstract void Attach(DependencyObject dependencyObject);

        internal abstract void Detach();

        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        void IAttachedObject.Attach(DependencyObject dependencyObject)
        {
            Attach(dependencyObject);
        }

        void IAttachedObject.Detach()
        {
            Detach();
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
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
