/*
 * Removes a component that is being deleted from a report from everything that still refers to it,
 * and makes each change through the given transaction. The entry point first handles data
 * containers whose data source is that component. It then walks the controls inside the report's
 * bands: it clears bindings whose data source is the component, or, for a parameter, removes
 * bindings that use it. The redo and undo steps find controls and components again through finders
 * built over diagram models. Each redo returns the state its undo reads, and each undo returns the
 * state the next redo reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Data;
using DevExpress.Data.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using MayBe = DevExpress.Mvvm.Native.MayBe;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class DataBindingsValidator {
        /// <summary>
        /// A null removed component is a no-op, but the transaction must be non-null. Data
        /// containers are handled before control bindings.
        /// </summary>
        public static void ValidateDataBindings(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            Guard.ArgumentNotNull(transaction, "transaction");
            if(removedComponent == null) return;
            reportItem.ValidateDataSources(transaction, removedComponent);
            reportItem.ValidateControlBindings(transaction, removedComponent);
        }

        /// <summary>
        /// Acts only when the removed component is a list source. A container matches if its
        /// DataSource equals the component directly or after DataSourceHelper.ConvertToDataSet.
        /// </summary>
        static void ValidateDataSources(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            reportItem
                .EnumerateDataContainers()
                .ForEach(dataContainerBase => {
                    if(!BindingHelper.IsListSource(removedComponent)) return;
                    object dataSource = dataContainerBase.DataSource;
                    if(Equals(dataSource, removedComponent) ||
                       Equals(DataSourceHelper.ConvertToDataSet(dataSource), removedComponent))
                        reportItem.ClearDataSource(transaction, dataContainerBase, removedComponent);
                });
        }

        /// <summary>
        /// Resets DataMember to empty and DataSource to null inside one MakeChanges call on the
        /// transaction.
        /// </summary>
        static void ClearDataSource(this XtraReportDiagramItem reportItem, ITransaction transaction, IDataContainerBase dataContainerBase, IComponent removedComponent) {
            reportItem.MakeChanges(transaction, changes => {
                changes.SetPropertyUnsafe(dataContainerBase, x => x.DataMember, String.Empty);
                changes.SetPropertyUnsafe(dataContainerBase, x => x.DataSource, null);
                ( dataContainerBase as IDataContainer ).Do(dataContainer => {
                    // Only containers that also implement IDataContainer have a DataAdapter to
                    // clear.
                    changes.SetPropertyUnsafe(dataContainer, x => x.DataAdapter, null);
                });
            });
        }

        /// <summary>
        /// Enumerates everything nested under the report's bands. A removed Parameter takes the
        /// parameter-binding path; any other component takes the data-binding path.
        /// </summary>
        static void ValidateControlBindings(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            NestedComponentEnumerator enumerator = new NestedComponentEnumerator(reportItem.XRObject.Bands);
            while(enumerator.MoveNext()) {
                // Bands themselves are skipped, so only the controls inside them are processed.
                if(!(enumerator.Current is Band)) {
                    Parameter parameter = removedComponent as Parameter;
                    if(parameter != null)
                        enumerator.Current.ClearParameterBindings(reportItem, transaction, parameter);
                    else
                        enumerator.Current.ClearDataBindings(reportItem, transaction, removedComponent);
                }
            }
        }

        /// <summary>
        /// Clears the DataSource of each binding on the control that points at the removed
        /// component, as one undoable step.
        /// </summary>
        static void ClearDataBindings(this XRControl control, XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            // Both models are resolved here so the finders can locate the current control and
            // component whenever redo or undo runs.
            XRDiagramItem controlModel = reportItem.Factory.GetModel(control);
            XRDiagramItem removedComponentModel = reportItem.Factory.GetModel(removedComponent);
            // No transaction step is recorded when the control has no binding to the removed
            // component.
            if(control.GetInvalidDataBindings(removedComponent).Any())
                transaction.Execute(new { ControlFinder = new DiagramItemFinder(controlModel), RemovedComponentFinder = new DiagramItemFinder(removedComponentModel) },
                    redo => {
                        var targetControl = ((XRControlDiagramItem)redo.ControlFinder.FindItem()).XRObject;
                        var targetRemovedComponent = ((XRComponentDiagramItem)redo.RemovedComponentFinder.FindItem()).XRObject;
                        // The result is an array snapshot, so the Select on the next lines still
                        // sees these bindings after their DataSource is set to null. For example,
                        // bindings on Text and Tag yield ["Text", "Tag"].
                        IEnumerable<XRBinding> invalidDataBindings = targetControl.GetInvalidDataBindings(targetRemovedComponent);
                        invalidDataBindings.ForEach(x => x.DataSource = null);
                        return new { redo.ControlFinder, RestoredComponentFinder = redo.RemovedComponentFinder, BindingIndices = invalidDataBindings.Select(x => x.PropertyName).ToArray() };
                    }, undo => {
                        XRControl targetControl = ((XRControlDiagramItem)undo.ControlFinder.FindItem()).XRObject;
                        object restoredComponent = ((XRDiagramItem)undo.RestoredComponentFinder.FindItem()).XRObject;
                        // Each saved property name indexes DataBindings to reach the same binding
                        // and restore its data source.
                        undo.BindingIndices.ForEach(property => {
                            targetControl.DataBindings[property].DataSource = restoredComponent;
                        });
                        // Returns the same shape as the initial state, so a following redo can run
                        // again.
                        return new { undo.ControlFinder, RemovedComponentFinder = undo.RestoredComponentFinder };
                    });
        }

        /// <summary>
        /// Records one transaction step for each binding on the control that uses the removed
        /// parameter.
        /// </summary>
        static void ClearParameterBindings(this XRControl control, XtraReportDiagramItem reportItem, ITransaction transaction, Parameter removedParameter) {
            control.GetInvalidParameterBindings(removedParameter).ForEach(x => {
                XRDiagramItem controlModel = reportItem.Factory.GetModel(control);
                // FakeFinder wraps the binding instance itself, so redo removes exactly that
                // object.
                transaction.Execute(new { ControlFinder = new DiagramItemFinder(controlModel), XRBindingFinder = (IItemFinder<XRBinding>)new FakeFinder<XRBinding>(x) },
                     redo => {
                         XRControl targetControl = ((XRControlDiagramItem)redo.ControlFinder.FindItem()).XRObject;
                         XRBinding targetBinding = redo.XRBindingFinder.FindItem();
                         targetControl.DataBindings.Remove(targetBinding);
                         // The parameter's model is captured so undo can find the parameter and
                         // rebuild the binding from it.
                         XRDiagramItem deletedComponentModel = reportItem.Factory.GetModel(targetBinding.Parameter);
                         return new { redo.ControlFinder, XRBindingProperty = targetBinding.PropertyName, targetBinding.FormatString, ParameterFinder = new DiagramItemFinder(deletedComponentModel) };
                     }, undo => {
                         XRControl targetControl = ((XRControlDiagramItem)undo.ControlFinder.FindItem()).XRObject;
                         Parameter targetParameter = ((ParameterDiagramItem)undo.ParameterFinder.FindItem()).XRObject;
                         // Undo creates a new XRBinding from the parameter, property name and
                         // format string saved by redo.
                         var newBinding = new XRBinding(targetParameter, undo.XRBindingProperty, undo.FormatString);
                         targetControl.DataBindings.Add(newBinding);
                         // Hands redo a finder for the new binding, so a repeated redo removes
                         // that instance.
                         return new { undo.ControlFinder, XRBindingFinder = (IItemFinder<XRBinding>)new FakeFinder<XRBinding>(newBinding) };
                     });
            });
        }

        static bool ContainsInvalidBindings(this XRControl control, IComponent removedComponent) {
            return control.GetInvalidDataBindings(removedComponent).Any() || control.GetInvalidParameterBindings(removedComponent).Any();
        }

        /// <summary>
        /// ToArray takes a snapshot, so callers are unaffected when DataSource values or the
        /// DataBindings collection change afterwards.
        /// </summary>
        static IEnumerable<XRBinding> GetInvalidDataBindings(this XRControl control, IComponent removedComponent) {
            return control.DataBindings.Where((x) => x.DataSource == removedComponent).ToArray();
        }

        static IEnumerable<XRBinding> GetInvalidParameterBindings(this XRControl control, IComponent removedComponent) {
            return control.DataBindings.Where(x => x.Parameter == removedComponent).ToArray();
        }

        static IEnumerable<IDataContainerBase> EnumerateDataContainers(this XtraReportDiagramItem reportModel) {
            return new DataContainerEnumerator().EnumerateDataContainers(reportModel.XRObject);
        }
    }
}
