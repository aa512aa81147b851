// Stand-in for System.Windows.Interactivity (Blend SDK): Interaction.Triggers and Interaction.Behaviors, the
// attached collections through which XAML attaches triggers (with their actions) and behaviours to an element.
// The collections are registered under other names, so that XAML fills them through GetTriggers/GetBehaviors.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "AttachedTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "AttachedBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            return GetCollection<TriggerCollection>(obj, TriggersProperty);
        }

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            return GetCollection<BehaviorCollection>(obj, BehaviorsProperty);
        }

        private static T GetCollection<T>(DependencyObject obj, DependencyProperty property)
            where T : IAttachableCollection, new()
        {
            var collection = (T)obj.GetValue(property);
            if (collection == null)
            {
                collection = new T();
                obj.SetValue(property, collection);
                collection.Attach(obj);
            }

            return collection;
        }
    }

    internal interface IAttachableCollection
    {
        void Attach(DependencyObject dependencyObject);
    }

    /// <summary>
    /// A collection whose items are attached to its element, those added later as soon as they are added.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachableCollection
        where T : AttachedObject
    {
        private DependencyObject _associatedObject;

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Attaching again re-points every item, to a different element too; the Blend SDK
        /// collection throws when it is already attached to another element.
        /// </summary>
        void IAttachableCollection.Attach(DependencyObject dependencyObject)
        {
            _associatedObject = dependencyObject;
            foreach (T item in this)
            {
                item.Attach(dependencyObject);
            }
        }

        /// <summary>
        /// A Reset, as from Clear, carries no OldItems, so cleared items stay attached in this
        /// stub; the Blend SDK collection keeps a snapshot of its items and detaches each one.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_associatedObject == null)
            {
                return;
            }

            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    item.Detach();
                }
            }

            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems)
                {
                    item.Attach(_associatedObject);
                }
            }
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }
}
