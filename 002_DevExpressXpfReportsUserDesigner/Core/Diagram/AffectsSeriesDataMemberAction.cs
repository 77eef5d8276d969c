using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    /// <summary>
    /// The property-grid actions of a chart's data properties (XRChartMetadata): a new value can make the
    /// chart rebuild its auto-created series, so the value is set keeping the order of the chart's items
    /// (SetPropertyWithIndicesRestoreHelper) and undo puts them back.
    /// </summary>
    class AffectsCollectionIndicesAction : ICustomAction {
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, transaction => {
                foreach(var pair in components.Zip(values, (component, value) => new { component, value }))
                    SetPropertyWithIndicesRestoreHelper.SetProperty(transaction, (IDiagramItem)getComponent(pair.component), property, pair.value);
            }, TransactionContext.InteractiveDesigner, rootTransaction, allowMerge, null);
        }
        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, transaction => PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent),
                TransactionContext.IsFixed, rootTransaction, allowMerge);
        }
    }
    /// <summary>
    /// The chart's DataSource and DataMember (the series data member depends on both), also set by the
    /// change service (XRChangeService) when a wizard or editor assigns a chart's data source.
    /// </summary>
    sealed class AffectsSeriesDataMemberAction : AffectsCollectionIndicesAction {
        public void SetDataSourceProperty(ITransaction transaction, IDiagramItem diagramItem, PropertyDescriptor property, object value) {
            SetPropertyWithIndicesRestoreHelper.SetProperty(transaction, diagramItem, property, value);
        }
    }
    /// <summary>A new PaperKind resizes the surface's page; undo resizes it back after the old kind is restored.</summary>
    sealed class AffectsPageSizeAction : ICustomAction {
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, transaction => {
                var reports = components.Select(x => getComponent(x)).OfType<XtraReportDiagramItem>().ToList();
                transaction.Execute(reports, x => x, UpdatePageSize);
                PropertyActions.SetMultipleItemsPropertyValues(transaction, components, property, values, getFinder, getComponent);
                transaction.Execute(reports, UpdatePageSize, x => x);
            }, TransactionContext.InteractiveDesigner, rootTransaction, allowMerge, null);
        }
        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, transaction => PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent),
                TransactionContext.IsFixed, rootTransaction, allowMerge);
        }
        static List<XtraReportDiagramItem> UpdatePageSize(List<XtraReportDiagramItem> reports) {
            reports.ForEach(x => x.LayoutProperties.UpdateDiagramPageSize());
            return reports;
        }
    }
}
