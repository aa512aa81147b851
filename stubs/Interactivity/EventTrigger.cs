// Stand-in for System.Windows.Interactivity (Blend SDK): EventTrigger, which invokes its actions with the event's
// argument each time the named event of its source is raised. The source is SourceObject where one is set (a
// binding that is still null hooks nothing), else the element the trigger is attached to; a new source is hooked
// in place of the old one.
using System.Reflection;

namespace System.Windows.Interactivity
{
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            "EventName", typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnSourceChanged));

        public static readonly DependencyProperty SourceObjectProperty = DependencyProperty.Register(
            "SourceObject", typeof(object), typeof(EventTrigger), new FrameworkPropertyMetadata(null, OnSourceChanged));

        private object _source;
        private EventInfo _event;
        private Delegate _handler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public object SourceObject
        {
            get { return GetValue(SourceObjectProperty); }
            set { SetValue(SourceObjectProperty, value); }
        }

        protected virtual string GetEventName()
        {
            return EventName;
        }

        protected override void OnAttached()
        {
            Hook();
        }

        protected override void OnDetaching()
        {
            Unhook();
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject != null)
            {
                trigger.Unhook();
                trigger.Hook();
            }
        }

        private void Hook()
        {
            _source = ReadLocalValue(SourceObjectProperty) == DependencyProperty.UnsetValue ? AssociatedObject : SourceObject;
            if (_source == null)
            {
                return;
            }

            _event = _source.GetType().GetEvent(GetEventName());
            if (_event == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}.", _source.GetType().Name, GetEventName()));
            }

            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance));
            _event.AddEventHandler(_source, _handler);
        }

        private void Unhook()
        {
            if (_handler != null)
            {
                _event.RemoveEventHandler(_source, _handler);
                _handler = null;
            }
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }
    }
}
