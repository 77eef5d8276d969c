// The field list's diagram tool, which the field list behaviour, the alternate tool and the field list drag and
// drop (FieldListDiagramToolBehavior, AlternateFieldListNodeXRTool, FieldListDragDropData/-Manager) use but the
// copy lacks: it builds a report control from the dragged field nodes (a label for one field, a one-row table
// with a cell per field for several) and binds it to the fields; and the drag helper it is handed.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Data.Browsing;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
    // Starts a drag and drop from an element, with the handlers that follow it (FieldListDragDropHelper).
    public interface IDragDropHelper {
        void DoDragDrop(ContentElement dragSource, object data, DragDropEffects allowedEffects, QueryContinueDragEventHandler queryContinueDragEventHandler, GiveFeedbackEventHandler giveFeedbackEventHandler);
    }

    public class FieldListNodeXRTool : ItemTool {
        readonly List<FieldListNodeBase> fieldListNodes;
        // Stored as handed in: the helper that carries out a native drag of the nodes.
        readonly IDragDropHelper dragDropHelper;
        public FieldListNodeXRTool(IEnumerable<FieldListNodeBase> fieldListNodes) : this(fieldListNodes, new FieldListDragDropHelper()) { }
        public FieldListNodeXRTool(FieldListNodeBase fieldListNode) : this(new[] { fieldListNode }) { }
        internal FieldListNodeXRTool(IEnumerable<FieldListNodeBase> fieldListNodes, IDragDropHelper dragDropHelper) {
            this.fieldListNodes = fieldListNodes.ToList();
            this.dragDropHelper = dragDropHelper;
        }
        List<DataInfo> GetDataPairs() {
            return fieldListNodes.Select(x => new DataInfo(x.DataSource, x.DataMember, x.DisplayName)).ToList();
        }
        // Places the bound control at the top left of the selected item (or of the report).
        public override void DefaultAction(IDiagramControl diagram) {
            var item = CreateItem(diagram, false);
            var owner = diagram.PrimarySelection ?? diagram.RootItem;
            var xrDiagram = (XRDiagramControl)diagram;
            if(!XtraReportDiagramItem.GetReportModel(xrDiagram).DataBindingMode.HasBindings())
                AssignExpressionBindings(item, null, GetDataPairs());
            var point = owner.DiagramBounds().TopLeft;
            xrDiagram.DrawItemAtPoint(item, point, new Rect(point, item.Bounds().Size));
        }
        protected override IDiagramItem CreateItemCore(IDiagramControl diagram, ItemUsage itemUsageKind) {
            var pairs = GetDataPairs();
            XRControl control;
            if(pairs.Count == 1)
                control = new XRLabel();
            else {
                var table = new XRTable();
                var row = table.CreateRow();
                foreach(var pair in pairs)
                    row.Controls.Add(CreateTableCell(pair));
                control = table;
            }
            return ((XRDiagramControl)diagram).ItemFactory(control);
        }
        internal virtual XRTableCell CreateTableCell(DataInfo dataInfo) {
            return new XRTableCell();
        }
        // A single field can be bound to a control that is not a container of other controls.
        public bool CanAssignBinding(XRControl xrControl) {
            return fieldListNodes.Count == 1 && !(xrControl is Band) && !(xrControl is XRTable) && !(xrControl is XRTableRow) && !(xrControl is XRPanel);
        }
        // Binds the item's control (each cell of its table, in order) to the fields, relative to the target's report.
        public void AssignExpressionBindings(IDiagramItem item, XRControl xrControl, List<DataInfo> dataPairs) {
            var control = item.GetXRObject<XRControl>();
            var table = control as XRTable;
            IEnumerable<XRControl> targets = table != null ? table.Rows.First().Cells.Cast<XRControl>() : new[] { control };
            foreach(var target in targets.Zip(dataPairs, (c, p) => new { c, p })) {
                string propertyName = target.c.GetDefaultBindablePropertyName();
                string dataMember = ExpressionBindingHelper.NormalizeDataMember(target.p.GetFullDataMember(), xrControl ?? target.c);
                target.c.SetExpressionBindingAndInvalidate(new ExpressionBinding("BeforePrint", propertyName, dataMember), propertyName);
            }
        }
    }
}
