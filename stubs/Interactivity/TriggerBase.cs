// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerBase, a trigger attached to an element through
// Interaction.Triggers; its actions (the XAML content) are attached to the same element and invoked together.
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    [ContentProperty("Actions")]
    public abstract class TriggerBase : Freezable, IAttachedObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            "Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        protected TriggerBase()
        {
            // A dependency property, so that the actions share the trigger's DataContext.
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsProperty); }
        }

        protected DependencyObject AssociatedObject { get; private set; }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        void IAttachedObject.Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            ((IAttachableCollection)Actions).Attach(dependencyObject);
            OnAttached();
        }

        void IAttachedObject.Detach()
        {
            OnDetaching();
            foreach (IAttachedObject action in Actions)
            {
                action.Detach();
            }

            AssociatedObject = null;
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
