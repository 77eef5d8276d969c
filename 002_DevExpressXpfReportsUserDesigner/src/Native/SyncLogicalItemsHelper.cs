/*
 * Keeps an owner's logical children in step with an observable collection. Each added item is
 * attached to the owner and then reported through a callback, and each removed item is reported
 * and then detached. StartSync subscribes once and records the items it has added, so a Reset,
 * which carries no item lists, can still detach everything it attached. The same Add and Remove
 * paths serve Replace, and Move changes nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    static class SyncLogicalItemsHelper
    {
        public static void StartSync(ILogicalOwner owner, INotifyCollectionChanged collection, Action<object> addLogicalItem, Action<object> removeLogicalItem)
        {
            // Holds only items added after StartSync; items already in the collection when it is
            // called are never attached here, so a Reset does not detach them.
            var children = new List<object>();
            // Wrapping the callbacks keeps children current, so later removals and Resets see
            // exactly what was attached.
            Action<object> add = item => { children.Add(item); addLogicalItem(item); };
            Action<object> remove = item => { children.Remove(item); removeLogicalItem(item); };
            collection.CollectionChanged += (_, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                    RemoveLogicItems(owner, children.ToArray(), remove);
                OnCollectionChanged(e, owner, add, remove);
            };
        }

        static void OnCollectionChanged(NotifyCollectionChangedEventArgs args, ILogicalOwner owner, Action<object> addLogicalItem, Action<object> removeLogicalItem)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddLogicItems(owner, args.NewItems, addLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLogicItems(owner, args.OldItems, removeLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveLogicItems(owner, args.OldItems, removeLogicalItem);
                    AddLogicItems(owner, args.NewItems, addLogicalItem);
                    break;
                // Reset usually carries null OldItems and NewItems, so both calls return early; the
                // children added so far are removed in StartSync before this runs.
                case NotifyCollectionChangedAction.Reset:
                    RemoveLogicItems(owner, args.OldItems, removeLogicalItem);
                    AddLogicItems(owner, args.NewItems, addLogicalItem);
                    break;
                // A move keeps the same items, so the logical tree needs no change.
                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        static void AddLogicItems(ILogicalOwner owner, IEnumerable logicalItems, Action<object> addLogicalItem)
        {
            if (logicalItems == null)
                return;
            foreach (object child in logicalItems)
            {
                owner.AddChild(child);
                addLogicalItem(child);
            }
        }

        static void RemoveLogicItems(ILogicalOwner owner, IEnumerable logicalItems, Action<object> removeLogicalItem)
        {
            if (logicalItems == null)
                return;
            foreach (object child in logicalItems)
            {
                // This is the reverse of the add order: the callback runs while the child is still
                // attached, then the owner detaches it.
                removeLogicalItem(child);
                owner.RemoveChild(child);
            }
        }
    }
}
