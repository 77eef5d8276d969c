/*
 * Applies rich text property values by routing each one through a temporary rich text model and
 * copying the resulting Rtf into the real item. All of this runs inside one property-change
 * transaction. Resetting delegates to the shared multi-item reset.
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
    internal sealed class ChangeRichTextRtfAction : ICustomAction {
        public void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, (transaction) => {
                // Values are consumed in step with components, one per component, so there must be
                // at least as many values as components.
                int valueIndex = 0;
                object[] valuesArray = values.ToArray();
                foreach (var component in components) {
                    var componentModel = (XRRichTextDiagramItem)(object)getComponent(component);
                    var diagramView = (XRDiagramControl)diagram;
                    // A new XRRichText model for each component lets the property's own setter
                    // produce the Rtf, which is then read back from the scratch model's XRObject.
                    var model = (XRRichTextDiagramItem)diagramView.RootItem.Factory.GetModel(new DevExpress.XtraReports.UI.XRRichText());
                    property.SetValue(model, valuesArray[valueIndex++]);
                    // Only the Rtf is written to the real item, and the write is recorded in the
                    // transaction.
                    DiagramPropertyActions.SetItemProperty(transaction, componentModel, model.XRObject.Rtf, XRDiagramItemProperties.RtfProperty);
                }
            }, TransactionContext.ChangeProperty, rootTransaction, true);
        }
        public void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, (transaction) => {
                PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
            }, TransactionContext.ChangeProperty, rootTransaction, allowMerge);
        }
    }
}
