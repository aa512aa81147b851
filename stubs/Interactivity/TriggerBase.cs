// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerBase, a trigger attached to an element through
// Interaction.Triggers; its actions (the XAML content) are attached to the same element and invoked together.
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObject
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

        internal override void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            ((IAttachableCollection)Actions).Attach(dependencyObject);
            OnAttached();
        }

        internal override void Detach()
        {
            OnDetaching();
            foreach (TriggerAction action in Actions)
            {
                action.Detach();
            }

            AssociatedObject = null;
        }
    }
}
