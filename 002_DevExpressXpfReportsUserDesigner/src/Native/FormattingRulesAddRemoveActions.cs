/*
 * Runs undoable inserts and removals of formatting rules in a list reached through an item finder.
 * Each operation goes through the transaction as a forward function plus its inverse, and each
 * function returns the state its inverse needs, so undo and redo alternate between the two state
 * types. Removing a formatting-rule diagram item first collects restore infos from its parent
 * report item. Re-adding it applies them back to the rule before reinsertion.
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
    public class FormattingRulesAddRemoveActions : IAddRemoveActions {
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
        /// The owner list is resolved through the finder on each call rather than held. Restore
        /// infos are applied before insertion. A plain insert carries null restore infos, so
        /// nothing is applied then.
        /// </summary>
        RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
            var formattingItem = x.Item as FormattingRuleDiagramItem;
            if (formattingItem != null && x.RestoreInfos != null) {
                FormattingRule rule = formattingItem.XRObject;
                FormattingRuleRestoreHelper.ApplyRestoreStyleInfos(x.RestoreInfos, rule);
            }
            var owner = x.Owner.FindItem();
            owner.Insert(x.Index, x.Item);
            return new RemoveItemState<T>(x.Owner, x.Index);
        }

        /// <summary>
        /// The item is read at its index before removal. Example: removing index 2 returns a state
        /// holding that item and index 2, so undo reinserts it at 2.
        /// </summary>
        AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
            var owner = x.Owner.FindItem();
            var item = owner[x.Index];
            var formattingItem = item as FormattingRuleDiagramItem;
            IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos = null;
            if (formattingItem != null) {
                // The parent is cast to XtraReportDiagramItem, and the cast throws for any other
                // parent.
                XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)formattingItem.ParentItem();
                FormattingRule rule = ((IDiagramItem)item).GetXRObject<FormattingRule>();
                restoreInfos = FormattingRuleRestoreHelper.CollectRestoreStyleInfos(reportDiagramItem, rule);
            }
            // Non-rule items get an empty sequence rather than null, but AddItem applies infos
            // only to formatting-rule items.
            var state = new AddItemState<T>(item, x.Owner, x.Index, restoreInfos ?? Enumerable.Empty<FormattingRuleRestoreHelper.RestoreInfo>());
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
            public AddItemState(T item, IItemFinder<IList<T>> owner, int index, IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos) {
                Item = item;
                Owner = owner;
                Index = index;
                RestoreInfos = restoreInfos;
            }
            internal readonly T Item;
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
            internal IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> RestoreInfos;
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
