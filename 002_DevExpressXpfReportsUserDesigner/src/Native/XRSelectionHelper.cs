/*
 * Chooses the component the report designer should select after a given one. Controls move to a
 * sibling or their parent, styles and formatting rules move to a neighbour in their sheet, and any
 * other component moves to a component taken from the designer host. When no candidate is found,
 * the report itself is selected.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraReports.UI;
    static class XRSelectionHelper {
        internal static IComponent GetNextSelectionComponent(XtraReport report, IDesignerHost designerHost, IComponent component) {
            var xrControl = component as XRControl;
            if(xrControl != null)
                return GetNextControl(xrControl) ?? report;
            if(component is XRControlStyle || component is FormattingRule)
                return GetNextFormattingComponent(report, component);
            return GetNextComponent(designerHost) ?? report;
        }
        static XRControl GetNextControl(XRControl control) {
            if(control == null) return null;
            // A cell or row that is the only one in its row or table is replaced by that row or
            // table, so the search moves one level up. Example: the single cell of a one-cell row
            // in a one-row table is treated as the table.
            if(control is XRTableCell || control is XRTableRow)
                control = GetNextTableElement(control);
            var parent = control.Parent;
            if(parent == null) return null;
            // The first child other than the control is chosen; if the parent has no other
            // children, the parent itself is returned.
            foreach(XRControl childControl in parent.Controls)
                if(!control.Equals(childControl))
                    return childControl;
            return parent;
        }
        static XRControl GetNextTableElement(XRControl tableElement) {
            if(tableElement is XRTableCell) {
                var cell = (XRTableCell)tableElement;
                if(cell.Row.Cells.Count == 1)
                    tableElement = cell.Row;
            }
            if(tableElement is XRTableRow) {
                var row = (XRTableRow)tableElement;
                if(row.Table.Rows.Count == 1)
                    tableElement = row.Table;
            }
            return tableElement;
        }
        static IComponent GetNextFormattingComponent(XtraReport report, IComponent component) {
            // A component matches at most one branch: a style searches the style sheet, and a
            // formatting rule searches the formatting rule sheet.
            return (component as XRControlStyle).With((x) => GetNextFormattingComponent(report, report.StyleSheet, x)) ??
                (component as FormattingRule).With((x) => GetNextFormattingComponent(report, report.FormattingRuleSheet, x)) ??
                report;
        }
        static IComponent GetNextFormattingComponent<T>(XtraReport report, IList<T> collection, T component) where T : IComponent {
            int index = collection.IndexOf(component);
            // A component missing from its sheet leaves the report to select.
            if(index < 0) return report;
            if(collection.Count > 1) {
                bool isLastElement = index == collection.Count - 1;
                // The next item is preferred, and the last item falls back to the one before it.
                // Example: in a sheet of three, index 2 gives index 1 and index 0 gives index 1.
                return collection[isLastElement ? index - 1 : index + 1];
            }
            // A sheet holding only this component leaves the report to select.
            return report;
        }
        static IComponent GetNextComponent(IDesignerHost designerHost) {
            foreach(IComponent designerComponent in designerHost.Container.Components) {
                // Returns the first host component that is not an XRControl or is hidden at design
                // time; returns null when none qualifies.
                if(!(designerComponent is XRControl) || !ComponenIsVisible(designerComponent))
                    return designerComponent;
            }
            return null;
        }
        static bool ComponenIsVisible(IComponent component) {
            var attributes = TypeDescriptor.GetAttributes(component);
            // A component counts as visible unless its attributes include
            // DesignTimeVisible(false).
            return !attributes.Contains(new DesignTimeVisibleAttribute(false));
        }
    }
}
