// Stand-in for System.Windows.Interactivity (Blend SDK): what behaviours, triggers and actions share: each is
// attached to one element by the collection that holds it. A Freezable, so that bindings on it see the element's
// DataContext.
namespace System.Windows.Interactivity
{
    public abstract class AttachedObject : Freezable
    {
        internal abstract void Attach(DependencyObject dependencyObject);

        internal abstract void Detach();

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
