/*
 * Abstract root item that owns a collection of nested diagram items and lets a host decide,
 * through callbacks, which item a click at a point selects. The constructor creates the collection
 * and uses SyncLogicalItemsHelper to keep the items' logical children in step with it. The
 * controller allows deletion and supplies an input element. That element converts the diagram
 * point to item-relative coordinates before calling SelectItemAtCallback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;


namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRDiagramLogicRootItem : SimpleXRControlDiagramItemBase {
		readonly DiagramItemCollection items;
		
		protected XRDiagramLogicRootItem() : base(false) {
			items = CreateDiagramItemCollection();
			UserDesigner.Native.SyncLogicalItemsHelper.StartSync(this, items, x => AddLogicalChild(x), x => RemoveLogicalChild(x));
		}
		public DiagramItemCollection Items { get { return items; } }
		protected internal override IList<DiagramItem> NestedItems { get { return items; } }
		public Func<Point, Option<Cursor>> HighlightItemAtCallback { get; set; }
		public Func<Point, DiagramItem> SelectItemAtCallback { get; set; }

		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRDiagramLogicRootItemController(this);
		}
		protected class XRDiagramLogicRootItemController : SimpleXRControlDiagramItemController {
			public XRDiagramLogicRootItemController(XRDiagramLogicRootItem item) : base(item) { }
			internal override bool CanDeleteCore() {
				return true;
			}
			
			protected internal override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) {
				return new LogicRootItemInputElement(() => Item, kind);
			}
		}
		protected class LogicRootItemInputElement : DiagramItemInputElement {
			public LogicRootItemInputElement(Func<DiagramItem> getItem, ItemInputElementKind kind)
				: base(getItem, kind) {

			}
			protected XRDiagramLogicRootItem Item {
				get { return (XRDiagramLogicRootItem)base.Item; }
			}
			internal override IDiagramItem GetActualItem(Point diagramPoint) {
				var itemPoint = ((IDiagramItem)Item).GetItemRelativePosition(diagramPoint);
				// With no SelectItemAtCallback set, the root item itself is the hit; when one is
				// set, it receives the point relative to this item, not to the diagram.
				return Item.SelectItemAtCallback.Return(x => x(itemPoint), () => (DiagramItem)Item);
			}
		}
	}
}
