/*
 * Keeps a target list in step with a source list, one target per source at the same index, matched
 * by a caller-supplied comparer. Sync reorders, creates and trims targets in one pass. Connect
 * stores the lists and delegates, subscribes to the source's change events and runs Sync once.
 * After that, Add and Remove events are applied in place, while other changes rerun Sync.
 * Disconnect unsubscribes and drops the stored references.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace CommonControls
{
    public class CollectionSynchronizer<TSource, TTarget>
    {
        public CollectionSynchronizer()
        {
        }

        IList<TSource> Sources { get; set; }
        INotifyCollectionChanged SourceNotifier { get; set; }
        IList<TTarget> Targets { get; set; }
        System.Func<TSource, TTarget, bool> Comparer { get; set; }
        System.Func<TSource, TTarget> Constructor { get; set; }
        System.Action<TTarget> Destructor { get; set; }

        /// <summary>
        /// Comparer and constructor are required. Destructor may be null, in which case dropped
        /// targets are simply removed.
        /// </summary>
        public static void Sync(
            IList<TSource> sources,
            IList<TTarget> targets,
            System.Func<TSource, TTarget, bool> comparer,
            System.Func<TSource, TTarget> constructor,
            System.Action<TTarget> destructor)
        {
            if (sources == null)
            {
                throw new System.ArgumentNullException("source");
            }

            if (targets == null)
            {
                throw new System.ArgumentNullException("target");
            }

            if (comparer == null)
            {
                throw new System.ArgumentNullException("comparer");
            }

            if (constructor == null)
            {
                throw new System.ArgumentNullException("constructor");
            }

            // Works position by position: it finds the matching target at or after i and moves it
            // to i, or builds a new one there. Example: with sources [A,B] and targets [b,x,a],
            // i=0 swaps a to the front giving [a,x,b], i=1 swaps b into place giving [a,b,x], and
            // the trim below removes x.
            for (int i = 0; i < sources.Count; ++i)
            {
                TSource source = sources[i];
                TTarget target = targets.Skip(i).FirstOrDefault(x => comparer(source, x));

                // No remaining target matches, so a new one from constructor is inserted at i,
                // which pushes later targets back by one.
                if (target == null)
                {
                    target = constructor(source);
                    targets.Insert(i, target);
                }
                else
                {
                    int j = targets.IndexOf(target);
                    if (j != i)
                    {
                        // Swaps rather than removes, so the target displaced from i stays in the
                        // list and can still be matched at a later position.
                        targets[j] = targets[i];
                        targets[i] = target;
                    }
                }
            }

            // Targets beyond sources.Count matched no source. They are removed from the end, and
            // each is passed to destructor first when one is given.
            while (targets.Count > sources.Count)
            {
                TTarget target = targets.Last();
                if (destructor != null)
                {
                    destructor(target);
                }

                targets.RemoveAt(targets.Count - 1);
            }
        }

        public void Connect(
            IList<TSource> sources,
            IList<TTarget> targets,
            System.Func<TSource, TTarget, bool> comparer,
            System.Func<TSource, TTarget> constructor,
            System.Action<TTarget> destructor)
        {
            if (sources == null)
            {
                throw new System.ArgumentNullException("source");
            }

            if (targets == null)
            {
                throw new System.ArgumentNullException("target");              
            }

            if (comparer == null)
            {
                throw new System.ArgumentNullException("comparer");
            }

            if (constructor == null)
            {
                throw new System.ArgumentNullException("constructor");
            }

            if (!(sources is INotifyCollectionChanged))
            {
                throw new System.ArgumentException("source needs implement INotifyCollectionChanged.");
            }

			Sources = sources;
            SourceNotifier = (INotifyCollectionChanged)sources;
            Targets = targets;
            Comparer = comparer;
            Constructor = constructor;
            Destructor = destructor;
            SourceNotifier.CollectionChanged += SourceNotifier_CollectionChanged;

            Sync(Sources, Targets, Comparer, Constructor, Destructor);
        }

        /// <summary>
        /// Targets keep whatever they hold; only the subscription and the stored references are
        /// dropped. Calling this when never connected just nulls the fields.
        /// </summary>
        public void Disconnect()
        {
            if (SourceNotifier != null)
            {
                SourceNotifier.CollectionChanged -= SourceNotifier_CollectionChanged;
            }

            Sources = null;
            SourceNotifier = null;
            Targets = null;
            Comparer = null;
            Constructor = null;
            Destructor = null;
        }

        private void SourceNotifier_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object item in e.OldItems)
                {
                    // Each removed source's target is looked up by comparer across the whole list.
                    // First throws InvalidOperationException if none matches.
                    TTarget target = Targets.First(x => Comparer((TSource)item, x));
                    Targets.Remove(target);

                    if (Destructor != null)
                    {
                        Destructor(target);
                    }
                }

                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // New targets go in at the event's starting index, one after another: two sources
                // added at index 3 give targets at indexes 3 and 4.
                int j = e.NewStartingIndex;
                foreach (object item in e.NewItems)
                {
                    TTarget target = Constructor((TSource)item);
                    Targets.Insert(j++, target);
                }

                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset only empties the targets, giving each removed one to Destructor, and nothing
                // is rebuilt from the sources.
                List<TTarget> removed = Targets.ToList();
                Targets.Clear();

                if (Destructor != null)
                {
                    foreach (TTarget target in removed)
                    {
                        Destructor(target);
                    }
                }
                return;
            }

            // Move, Replace and any other remaining action fall back to a full Sync.
            Sync(Sources, Targets, Comparer, Constructor, Destructor);
        }
    }
}
