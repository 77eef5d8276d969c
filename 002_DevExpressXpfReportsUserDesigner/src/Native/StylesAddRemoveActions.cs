/*
 * Runs undoable inserts and removals of report styles in a list reached through an item finder.
 * Each operation goes through the transaction as a forward function plus its inverse, and each
 * function returns the state its inverse needs. Removing a style diagram item collects restore
 * infos from its parent report item. Undo reinserts the style and then applies those infos to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class StylesAddRemoveActions : IAddRemoveActions {
        /// <summary>
        /// RemoveItem runs now and AddItem is registered as its undo.
        /// </summary>
        void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
            transaction.Execute(
                new RemoveItemState<T>(owner, index),
                RemoveItem,
                AddItem);
        }

        void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
            transaction.Execute(
                new AddItemState<T>(item, owner, index, null),
                AddItem,
                RemoveItem);
        }

        /// <summary>
        /// Unlike formatting rules, the style is inserted first and its restore infos are applied
        /// afterwards. A plain insert carries null infos, so nothing is applied.
        /// </summary>
        RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
            var owner = x.Owner.FindItem();
            owner.Insert(x.Index, x.Item);
            var styleItem = x.Item as XRControlStyleDiagramItem;
            if(styleItem != null && x.RestoreInfos != null) {
                XRControlStyle style = styleItem.XRObject;
                XRControlStyleRestoreHelper.ApplyRestoreStyleInfos(x.RestoreInfos, style);
            }
            return new RemoveItemState<T>(x.Owner, x.Index);
        }

        /// <summary>
        /// The item and its restore infos are captured before RemoveAt, so the returned state can
        /// rebuild the list at the same index.
        /// </summary>
        AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
            var owner = x.Owner.FindItem();
            var item = owner[x.Index];
            IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos = null;
            var styleItem = item as XRControlStyleDiagramItem;
            if(styleItem != null) {
                // The parent is cast to XtraReportDiagramItem, and the cast throws for any other
                // parent.
                XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)styleItem.ParentItem();
                XRControlStyle style = styleItem.XRObject;
                restoreInfos = XRControlStyleRestoreHelper.CollectRestoreStyleInfos(reportDiagramItem, style);
            }
            // Non-style items get an empty sequence instead of null.
            var state = new AddItemState<T>(item, x.Owner, x.Index, restoreInfos ?? Enumerable.Empty<XRControlStyleRestoreHelper.RestoreInfo>());
            if(state.Index < 0)
                throw new InvalidOperationException();
            owner.RemoveAt(x.Index);
            return state;
        }

        /// <summary>
        /// Holds what an insert needs. RestoreInfos is null for a fresh insert and non-null after a
        /// removal.
        /// </summary>
        class AddItemState<T> {
            public AddItemState(T item, IItemFinder<IList<T>> owner, int index, IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos) {
                Item = item;
                Owner = owner;
                Index = index;
                RestoreInfos = restoreInfos;
            }
            internal readonly T Item;
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
            internal IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> RestoreInfos;
        }
        class RemoveItemState<T> {
            public RemoveItemState(IItemFinder<IList<T>> owner, int index) {
                Owner = owner;
                Index = index;
            }
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
        }
    }
}
