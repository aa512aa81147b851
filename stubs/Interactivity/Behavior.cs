// Stand-in for System.Windows.Interactivity (Blend SDK): Behavior<T>, which is attached to one element through
// Interaction.Behaviors and hooks it in OnAttached / unhooks it in OnDetaching. A Freezable, so that bindings on
// it see the element's DataContext.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : Freezable, IAttachedObject
    {
        internal abstract void Attach(DependencyObject dependencyObject);

        internal abstract void Detach();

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

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        internal override void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached.");
            }

            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        internal override void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
