using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Observable collection that supports sorting and tracking of underlying INotifyPropertyChanged objects
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        #region Events

        /// <summary>
        /// Event handler for PropertyChanged event on any one of the items in the collection (if using INotifyPropertyChanged)
        /// </summary>
        public event PropertyChangedEventHandler ItemPropertyChanged;

        #endregion Events
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SortableObservableCollection() : base()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Sorts the items in this instance
        /// </summary>
        public void Sort()
        {
            // A null comparer makes List<T>.Sort use Comparer<T>.Default, so T must be comparable
            // or the sort throws.
            Sort(0, this.Count, null);
        }

        /// <summary>
        /// Sorts the items using the comparer in this instance.
        /// </summary>
        /// <param name="comparer"></param>
        public void Sort(IComparer<T> comparer)
        {
            Sort(0, this.Count, comparer);
        }

        /// <summary>
        /// Sorts the items in a range of elements in this instance using the comparer and indexes specified.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="comparer"></param>
        public void Sort(int index, int count, IComparer<T> comparer)
        {
            (this.Items as List<T>).Sort(index, count, comparer);
            // The cast depends on the base collection being backed by a List<T>, which the
            // parameterless constructor provides. The items are reordered in place without
            // per-item events, so a single Reset tells bound views to re-read the whole list.
            // Reset carries no OldItems or NewItems, so item subscriptions are left as they are.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Clear all the items
        /// </summary>
        protected override void ClearItems()
        {
            // A Reset from Clear carries no OldItems, so OnCollectionChanged cannot unhook these
            // items. They must be detached here, before the base clears the list, or removed items
            // would keep raising ItemPropertyChanged and stay referenced.
            foreach (T item in this.Items)
            {
                INotifyPropertyChanged inpc = item as INotifyPropertyChanged;
                if (inpc != null)
                {
                    inpc.PropertyChanged -= SortableObservableCollection_PropertyChanged;
                }
            }

            base.ClearItems();
        }

        /// <summary>
        /// On the collection changed, add or remove the event handlers for the items in the collection
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Listeners are notified before item handlers are rewired. Replace and Remove supply
            // OldItems, and Add and Replace supply NewItems. Items that do not implement
            // INotifyPropertyChanged are skipped.
            base.OnCollectionChanged(e);
            if (e?.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is INotifyPropertyChanged inpc)
                    {
                        inpc.PropertyChanged -= SortableObservableCollection_PropertyChanged;
                    }
                }
            }
            if (e?.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is INotifyPropertyChanged inpc)
                    {
                        inpc.PropertyChanged += SortableObservableCollection_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Pass-along the PropertyChanged event from the underlying items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SortableObservableCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The local copy keeps a listener that unsubscribes between the null check and the
            // call from causing a null invocation. The sender passed on is the changed item, not
            // this collection.
            PropertyChangedEventHandler handler = ItemPropertyChanged;
            if (handler != null)
            {
                handler(sender, new PropertyChangedEventArgs(e.PropertyName));
            }
        }
    }
}
