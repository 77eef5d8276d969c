/*
 * Custom property action for a report's unit setting: the change runs in a designer transaction
 * whose apply and revert steps both call UpdateReportUnit. That method sets a unit, refreshes the
 * viewport and returns the unit it replaced. Resetting the property does nothing.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    internal sealed class AffectsReportUnit : ICustomAction {
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            // Only the first selected component and the first value are used.
            SelectionActions.Execute(diagram, transaction =>
                SetDataSourceProperty(transaction, (IDiagramItem)getComponent(components.First()), property, values.First()),
                TransactionContext.InteractiveDesigner, rootTransaction, allowMerge, null);
        }

        void SetDataSourceProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
            XtraReportDiagramItem reportModel = (XtraReportDiagramItem)component;
            // The same UpdateReportUnit serves both directions: each run returns the unit it
            // replaced, which becomes the value for the opposite step.
            transaction.Execute(new ReportUnitsWrapper((ReportUnit)value),
                newValue => UpdateReportUnit(transaction, reportModel, newValue, property),
                oldValue => UpdateReportUnit(transaction, reportModel, oldValue, property));
        }

        ReportUnitsWrapper UpdateReportUnit(ITransaction transaction, XtraReportDiagramItem reportModel, ReportUnitsWrapper value, PropertyDescriptor property) {
            ReportUnit oldValue = reportModel.XRObject.ReportUnit;
            DiagramPropertyActions.SetItemProperty(transaction, reportModel, value.ReportUnit, property);
            // The layers controller recomputes the viewport after the unit changes.
            reportModel.Diagram.layersHost.Controller.UpdateOnChangeViewport();
            return new ReportUnitsWrapper(oldValue);
        }

        class ReportUnitsWrapper {
            public ReportUnit ReportUnit { get; private set; }

            public ReportUnitsWrapper(ReportUnit reportUnit) {
                ReportUnit = reportUnit;
            }
        }

        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
        }
    }
}
