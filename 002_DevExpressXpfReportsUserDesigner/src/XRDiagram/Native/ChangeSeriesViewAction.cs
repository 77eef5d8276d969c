/*
 * Changes the view type of chart series diagram items inside one property-change transaction,
 * handing each item and its value to ChangeSeriesViewHelper. Resetting delegates to the shared
 * multi-item reset.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    internal sealed class ChangeSeriesViewAction : ICustomAction {
        public void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, (transaction) => {
                // Values pair with components by position, one per component, and each value must
                // be a ViewType or the cast throws.
                int valueIndex = 0;
                object[] valuesArray = values.ToArray();
                foreach (var component in components) {
                    // The double cast through object converts the generic T to the concrete series
                    // item type. A component of any other type throws InvalidCastException.
                    var componentModel = (ChartSeriesBaseDiagramItem)(object)getComponent(component);
                    ChangeSeriesViewHelper.ChangeSeriesView(transaction, componentModel, property, (DevExpress.XtraCharts.ViewType)valuesArray[valueIndex++]);
                }
            }, TransactionContext.ChangeProperty, rootTransaction, true);
        }
        public void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, (transaction) => {
                // Reset runs under the same property-change context but passes the caller's
                // allowMerge flag.
                PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
            }, TransactionContext.ChangeProperty, rootTransaction, allowMerge);
        }
    }
}
