using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace CommonControls
{
    /// <summary>
    /// The ObservableCollection will raise an event for each item added/removed during an AddRange/RemoveRange.
    /// This can result in serious performance problems when a DataGrid is databound to this collection. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DeferrableObservableCollection<T> : ObservableCollection<T>
    {
        public DeferrableObservableCollection()
        {
        }

        public DeferrableObservableCollection(List<T> list)
            : base(list){}

        public DeferrableObservableCollection(IEnumerable<T> list)
            : base(list) { }
        
        private bool _deferNotification;

        /// <summary>
        /// While deferred, collection-changed events are dropped, not queued. Count and indexer
        /// property notifications still fire.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_deferNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// Exposed method to control when the OnCollectionChanged event is raised
        /// </summary>
        /// <param name="deferNotification"></param>
        public void DeferNotification(bool deferNotification)
        {
            _deferNotification = deferNotification;
            if (!_deferNotification)
            {
                // One Reset tells listeners to reload the whole list. Passing false raises it even
                // if nothing was deferred.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// The whole batch produces a single Reset, and an empty collection still raises one.
        /// </summary>
        public void AddRange(ObservableCollection<T> colection)
        {
            DeferNotification(true);
            foreach (var i in colection)
            {
                Add(i);
            }
            DeferNotification(false);
        }
        public void AddRange(List<T> list)
        {
            DeferNotification(true);
            foreach (var i in list)
            {
                Add(i);
            }
            DeferNotification(false);
        }
    }
}
