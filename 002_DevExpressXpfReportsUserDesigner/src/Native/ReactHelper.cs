/*
 * Watches a tree of collections so one callback hears about changes at any depth. The collection
 * that getCollection returns for the source is subscribed if it raises change notifications, and
 * each item in it is treated as an owner whose own collection is walked the same way. A storage
 * dictionary, fresh for each Subscribe call, maps every item reached to an Info with its handler
 * and a reference count. An item held in several places is subscribed once and released only when
 * its last holder drops it. The root source is not stored, and Subscribe returns nothing to undo
 * its subscription.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;

	static class ReactHelper {
		public static void Subscribe<TOwner>(TOwner source, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			var storage = new Dictionary<TOwner, ReactHelper.Info>();
			SubscribeCore(storage, source, getCollection, onChanged);
		}
		static NotifyCollectionChangedEventHandler SubscribeCore<TOwner>(IDictionary<TOwner, Info> storage, TOwner source, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			var collection = getCollection(source);
			var handler = default(NotifyCollectionChangedEventHandler);
			var items = new List<TOwner>();
			var notify = collection as INotifyCollectionChanged;
			if(notify != null) {
				// The closure keeps items, a mirror of the collection's contents, because a Reset
				// event carries no old items to release.
				handler = (_, e) => NotifyCollectionChanged(e, source, storage, items, getCollection, onChanged);
				notify.CollectionChanged += handler;
			}
			// Items are walked even without notifications, so observable collections further down
			// are still reached.
			foreach(TOwner item in collection) {
				AddItem(storage, item, getCollection, onChanged);
				items.Add(item);
			}
			return handler;
		}
		static void NotifyCollectionChanged<TOwner>(NotifyCollectionChangedEventArgs e, TOwner source, IDictionary<TOwner, Info> storage, List<TOwner> items, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			// A Move changes no membership, so it skips the bookkeeping but still reaches
			// onChanged.
			switch(e.Action) {
				case NotifyCollectionChangedAction.Add:
					foreach(TOwner item in e.NewItems) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach(TOwner item in e.OldItems) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					// Copied because the loop removes from items, which would break enumerating it
					// directly.
					var itemsCopy = items.ToArray();
					foreach(var item in itemsCopy) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					foreach(TOwner item in getCollection(source)) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach(TOwner item in e.OldItems) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					foreach(TOwner item in e.NewItems) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
			}
			// Runs after the bookkeeping for every action, with the event of whichever collection
			// changed, not only the root.
			onChanged(e);
		}
		static void Unsubscribe<TOwner>(IDictionary<TOwner, Info> storage, TOwner source, Func<TOwner, IEnumerable> getCollection) {
			var collection = getCollection(source);
			var notify = collection as INotifyCollectionChanged;
			if(notify != null) {
				// Throws KeyNotFoundException if source was never stored; every added item has
				// an entry.
				notify.CollectionChanged -= storage[source].Handler;
			}
			storage.Remove(source);
			foreach(TOwner item in collection) {
				RemoveItem(storage, item, getCollection);
			}
		}
		/// <summary>
		/// The first sighting recursively subscribes the item's collection and stores Count 1;
		/// later sightings only raise Count. An item in two parent collections has Count 2, so
		/// removing it from one keeps its subscription.
		/// </summary>
		static void AddItem<TOwner>(IDictionary<TOwner, Info> storage, TOwner item, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			if(!storage.ContainsKey(item)) {
				var handler = SubscribeCore(storage, item, getCollection, onChanged);
				storage.Add(item, new ReactHelper.Info(handler));
			}
			else {
				storage[item].Count++;
			}
		}
		static void RemoveItem<TOwner>(IDictionary<TOwner, Info> storage, TOwner item, Func<TOwner, IEnumerable> getCollection) {
			// At Count 1 the item is fully unsubscribed, which releases its own children in turn.
			if(storage[item].Count == 1) {
				Unsubscribe(storage, item, getCollection);
			}
			else {
				storage[item].Count--;
			}
		}
		class Info {
			readonly NotifyCollectionChangedEventHandler handler;
			public Info(NotifyCollectionChangedEventHandler handler) {
				this.handler = handler;
				this.Count = 1;
			}
			public int Count { get; set; }
			public NotifyCollectionChangedEventHandler Handler { get { return handler; } }
		}
	}
}
