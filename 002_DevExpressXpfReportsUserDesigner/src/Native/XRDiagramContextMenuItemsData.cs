/*
 * Immutable snapshot of a diagram and the items a context menu acts on. The one-argument
 * constructor copies the diagram's current selection into a new array, so later selection changes
 * leave the snapshot unchanged.
 */
using System.Linq;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class XRDiagramContextMenuItemsData : ImmutableObject {
		readonly XRDiagramControl diagram;
		readonly DiagramItem[] diagramItems;
		public XRDiagramContextMenuItemsData(XRDiagramControl diagram)
			: this(diagram, diagram.SelectedItems.ToArray()) {
		}
		public XRDiagramContextMenuItemsData(XRDiagramControl diagram, DiagramItem[] diagramItems) {
			this.diagram = diagram;
			this.diagramItems = diagramItems;
		}
		public XRDiagramControl Diagram { get { return diagram; } }
		public DiagramItem[] DiagramItems { get { return diagramItems; } }
	}
}
