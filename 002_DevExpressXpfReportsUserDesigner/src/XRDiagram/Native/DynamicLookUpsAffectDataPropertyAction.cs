/*
 * Base for actions in which changing a dynamic look-up data property must also affect related
 * members, run as one transaction step with undo. Both set and reset funnel into SetValue.
 * SetValue builds a finder for the report's field list nodes, asks the subclass for an initial
 * state, and hands that state to transaction.Execute together with the subclass's DoChanges and
 * UndoChanges. GetFieldData lets subclasses check whether a data member and field member resolve
 * to a node in the field list.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    public abstract class DynamicLookUpsAffectDataPropertyAction : ICustomAction {
        protected abstract DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state);
        protected abstract DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state);
        protected abstract DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object newValue);
        /// <summary>
        /// Reset is the same as a set with a null value.
        /// </summary>
        public virtual void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SetValue(diagram, rooTransaction, components.Single(), null, getFinder, getComponent);
        }
        /// <summary>
        /// Single requires exactly one component and exactly one value, so a multi-selection throws
        /// InvalidOperationException.
        /// </summary>
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SetValue(diagram, rooTransaction, components.Single(), values.Single(), getFinder, getComponent);
        }
        void SetValue<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, TRoot component, object value, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            // The composite finder locates the root item and then reads its FieldListNodes, which
            // casts the root to XtraReportDiagramItem.
            var fieldListNodesFinder = new CompositeFinder<IDiagramItem, IEnumerable<FieldListNodeBase>>(diagram.RootItem().GetFinder(), rootItem => ((XtraReportDiagramItem)rootItem).FieldListNodes);
            SelectionActions.Execute(diagram, (transaction) => {
                transaction.Execute(CreateInitialState(component, getFinder(component), getComponent, fieldListNodesFinder, value), DoChanges, UndoChanges);
            }, TransactionContext.CollectValues, rooTransaction, true);
        }
        protected ReportExtensions.BindingData GetFieldData(IEnumerable<FieldListNodeBase> nodes, object datasource, string dataMember, string fieldMember) {
            if(string.IsNullOrEmpty(dataMember) || string.IsNullOrEmpty(fieldMember))
                return null;
            string[] members = fieldMember.Split('.');
            // Example: with data member Orders, the field Name becomes Orders.Name, Orders.Name
            // stays as it is, and Customers.Name becomes Orders.Customers.Name.
            string fullFieldMember = (members.Length == 2 && members[0] == dataMember) ? fieldMember : dataMember + "." + fieldMember;
            var bindingData = new ReportExtensions.BindingData(datasource, fullFieldMember);
            var bindingDataPathProvider = new BindingDataHierarchicalPathProvider();
            var locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, bindingDataPathProvider);
            // With yields null when no node matches. When a node matches, the constructed binding
            // data is returned rather than the found node.
            return locator.FindItemByValue(bindingData).With(x => bindingData);
        }
    }
}
