/*
 * Keeps an observable list of T mirrored onto a backing list of storage items, converting each
 * element with the two supplied functions. Every insert, set, remove, move and clear changes the
 * storage first and then the observable base, so both lists keep the same order and indexes. Reset
 * rebuilds the items from storage without raising per-item events, then raises one Reset event so
 * listeners can resync after the storage was changed directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class CollectionWithStorage<T, TStorageItem> : ObservableCollection<T>, ICollectionWithStorage {
        readonly IList<TStorageItem> storage;
        readonly Func<T, TStorageItem> convertToStorageItem;
        readonly Func<TStorageItem, T> convertFromStorageItem;

        /// <summary>
        /// The initial items are converted from the storage contents, and the same storage list
        /// object is kept in the field, so later edits go to it too.
        /// </summary>
        public CollectionWithStorage(IList<TStorageItem> storage, Func<T, TStorageItem> convertToStorageItem, Func<TStorageItem, T> convertFromStorageItem) : base(storage.Select(convertFromStorageItem)) {
            this.storage = storage;
            this.convertToStorageItem = convertToStorageItem;
            this.convertFromStorageItem = convertFromStorageItem;
            ((ICollectionWithStorage)this).AllowNotifications = true;
        }

        bool ICollectionWithStorage.AllowNotifications { get; set; }

        protected override void ClearItems() {
            storage.Clear();
            base.ClearItems();
        }

        protected override void InsertItem(int index, T item) {
            storage.Insert(index, convertToStorageItem(item));
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item) {
            storage[index] = convertToStorageItem(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index) {
            storage.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex) {
            // The storage item is read before removal, then reinserted at newIndex in the
            // shortened list, as the base move does; moving index 0 to 2 in [a,b,c] gives [b,c,a]
            // in both lists.
            TStorageItem item = storage[oldIndex];
            storage.RemoveAt(oldIndex);
            storage.Insert(newIndex, item);
            base.MoveItem(oldIndex, newIndex);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // Only CollectionChanged is suppressed here; the base still raises its property change
            // notifications.
            if(!((ICollectionWithStorage)this).AllowNotifications)
                return;
            base.OnCollectionChanged(e);
        }

        void ICollectionWithStorage.Reset() {
            ICollectionWithStorage This = this;

            This.AllowNotifications = false;

            // Base methods are called directly because the overridden ClearItems and InsertItem
            // would clear or rewrite the storage being read.
            base.ClearItems();
            foreach(TStorageItem item in storage)
                base.InsertItem(Count, convertFromStorageItem(item));

            This.AllowNotifications = true;

            // One Reset event replaces the per-item events that were suppressed during the
            // rebuild.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
