/*
 * Builds the report surface's command set from delegate commands, each tied at construction to one
 * report item. The table commands read the surface's primary selection every time they run or are
 * queried, and they are disabled while it is not a report component item. The band, style and
 * subreport commands take their target from the command parameter instead. Cloning a style adds
 * the copy through one diagram transaction, and selecting by style walks the report item's
 * descendants.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// The report surface's own commands (XtraReportDiagramItem.CreateXRCommands): bands, table rows
    /// and cells act on the primary selection, styles on a style name, subreports on their item.
    /// </summary>
    class XRCommands : BaseXRCommands {
        readonly XtraReportDiagramItem report;
        /// <summary>
        /// One helper per command set, working over the same report item.
        /// </summary>
        readonly TableCommandsHelper tables;
        public XRCommands(XtraReportDiagramItem report) {
            this.report = report;
            tables = new TableCommandsHelper(report);
            // Has no can-execute check here, unlike the table commands.
            InsertBand = DelegateCommandFactory.Create<BandKind>(DoInsertBand);
            // The parameter gives the row position; the handler reads Selection again when it
            // runs, not when the command was built.
            InsertTableRow = DelegateCommandFactory.Create<RowInsertPosition>(x => tables.InsertTableRow(Selection, x), x => Selection != null);
            InsertTableColumn = DelegateCommandFactory.Create<CellInsertPosition>(x => tables.InsertTableColumn(Selection, x), x => Selection != null);
            InsertTableCell = DelegateCommandFactory.Create<object>(x => tables.InsertTableCell(Selection), x => Selection != null);
            DeleteTableRow = DelegateCommandFactory.Create<object>(x => tables.DeleteTableRow(Selection), x => Selection != null);
            DeleteTableColumn = DelegateCommandFactory.Create<object>(x => tables.DeleteTableColumn(Selection), x => Selection != null);
            CloneStyle = DelegateCommandFactory.Create<string>(DoCloneStyle);
            SelectControlsWithStyle = DelegateCommandFactory.Create<string>(DoSelectControlsWithStyle);
            // The parameter is the subreport's item; opening it is left to the report item's model
            // owner.
            OpenSubreport = DelegateCommandFactory.Create<XRSubreportDiagramItem>(x => report.ModelOwner.OpenSubreport(x));
        }
        public override ICommand InsertBand { get; }
        public override ICommand InsertTableRow { get; }
        public override ICommand InsertTableColumn { get; }
        public override ICommand InsertTableCell { get; }
        public override ICommand DeleteTableRow { get; }
        public override ICommand DeleteTableColumn { get; }
        public override ICommand CloneStyle { get; }
        public override ICommand SelectControlsWithStyle { get; }
        public override ICommand OpenSubreport { get; }
        /// <summary>
        /// Null when nothing is selected or the selection is not a report component item; that null
        /// is what disables the table commands.
        /// </summary>
        XRComponentDiagramItemBase Selection { get { return report.Diagram.PrimarySelection as XRComponentDiagramItemBase; } }

        // The new band goes into the container the selection calls for (the report when nothing is selected).
        void DoInsertBand(BandKind kind) {
            // The surface's factory makes the item for a fresh band of the requested kind, and the
            // cast expects a band item back.
            var newBand = (BandDiagramItemBase)report.Diagram.ItemFactory((IComponent)XtraReportBase.CreateBand(kind));
            var selected = report.Diagram.PrimarySelection as DiagramItem;
            var designer = ReportDesigner.GetDesigner(report.Diagram);
            // Falls back to the report item when the helper finds no container for this kind.
            IDiagramItem owner = BandsHelper.GetContainerToInsertBand(kind, selected, report) ?? report;
            // Vertical bands are added by a separate helper that also gets the selected item.
            if(newBand.IsVerticalBand())
                BandsHelper.AddVerticalBand(designer, newBand, owner, selected, report);
            else
                BandsHelper.AddBand(designer, newBand, owner, report);
        }
        // The copy gets the style's appearance and a new name, and is added in one undoable step.
        void DoCloneStyle(string styleName) {
            // Names are compared with ==, so the match is exact and case-sensitive; with no match
            // the command does nothing.
            var style = report.XRObject.StyleSheet.FirstOrDefault(x => x.Name == styleName);
            if(style == null)
                return;
            // Only these appearance values are copied; every other style property keeps the new
            // style's default.
            var copy = new XRControlStyle {
                BackColor = style.BackColor, BorderColor = style.BorderColor, BorderDashStyle = style.BorderDashStyle, BorderWidth = style.BorderWidth,
                Borders = style.Borders, Font = style.Font, ForeColor = style.ForeColor, Padding = style.Padding, TextAlignment = style.TextAlignment
            }.AssignName(report.DesignerHost);
            report.Diagram.Execute(transaction => AddRemoveDiagramItemActions.AddItem(transaction, report.Diagram.ItemFactory(copy), report, null));
        }
        void DoSelectControlsWithStyle(string styleName) {
            var items = new System.Collections.Generic.List<IDiagramItem>();
            ((IDiagramItem)report).IterateChildren(item => {
                var control = item as XRControlDiagramItem;
                // Only control items are checked, and their style name must equal the given name
                // exactly.
                if(control != null && control.XRObject.StyleName == styleName)
                    items.Add(item);
                return false;
            });
            // The list may be empty when no control uses the style.
            report.Diagram.SelectItems(items);
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class XRControlStyleNameExtensions {
        /// <summary>Gives a new style a name no component of the report uses yet; without a host the style keeps its name.</summary>
        public static XRControlStyle AssignName(this XRControlStyle style, ReportExtensions.IReportDesignerHost host) {
            if(host != null)
                style.Name = host.CreateValidName(typeof(XRControlStyle));
            return style;
        }
    }
}
