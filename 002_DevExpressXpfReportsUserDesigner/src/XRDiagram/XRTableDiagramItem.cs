/*
 * Represents a report table as a diagram list whose items are row items, each holding cell items.
 * On initialization its layout properties are tied to the table control, and the table's editable
 * properties gain location, size and anchor entries. It keeps a lazily built list of merged-cell
 * data, which is rebuilt after every change to its components once the rows have been rearranged.
 * That rebuild also flags each cell that spans rows. A nested controller supplies adorners, layout
 * hooks and the copy rule.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Linq;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	public class XRTableDiagramItem : XRDiagramList, IReportElementDiagramItem, DevExpress.Diagram.Core.IDiagramItem {
		public readonly DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout.ReportElementLayoutProperties LayoutProperties;
		System.Collections.Generic.List<RowSpanningCellData> mergedCells = null;
		static XRTableDiagramItem() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XRTableDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRTableDiagramItem() {
			// Created here and registered on the item, but it holds defaults until InitializeCore
			// binds it to the table control.
			LayoutProperties = new DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout.ReportElementLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout.ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties { get { return LayoutProperties; } }
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableDiagramItemController(this);
		}
		public override System.Windows.Media.ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRTable.png", "Images/SVG/Controls/XRTable.svg"); } }
		protected override System.Collections.Generic.IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditableProperties() {
			// Wraps the base property list four times, injecting location, size, vertical anchor
			// and horizontal anchor, each named from the matching XRControl property and passed
			// false.
			return DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.ControlLocationFProperty, DevExpress.Internal.ExpressionHelper.GetPropertyName<DevExpress.XtraReports.UI.XRControl, DevExpress.Utils.PointFloat>(x => x.LocationFloat), false), XRDiagramItemProperties.ControlSizeFProperty, DevExpress.Internal.ExpressionHelper.GetPropertyName<DevExpress.XtraReports.UI.XRControl, System.Drawing.SizeF>(x => x.SizeF), false), XRDiagramItemProperties.AnchorVerticalProperty, DevExpress.Internal.ExpressionHelper.GetPropertyName<DevExpress.XtraReports.UI.XRControl, DevExpress.XtraReports.UI.VerticalAnchorStyles>(x => x.AnchorVertical), false), XRDiagramItemProperties.AnchorHorizontalProperty, DevExpress.Internal.ExpressionHelper.GetPropertyName<DevExpress.XtraReports.UI.XRControl, DevExpress.XtraReports.UI.HorizontalAnchorStyles>(x => x.AnchorHorizontal), false);
		}
		public new DevExpress.XtraReports.UI.XRTable XRObject { get { return (DevExpress.XtraReports.UI.XRTable)base.XRObject; } }
		/// <summary>
		/// Built on first read. It stays null while the item has no diagram or no table, because
		/// UpdateMergedCells returns early in those cases without creating the list.
		/// </summary>
		internal System.Collections.Generic.List<RowSpanningCellData> MergedCells {
			get {
				if(mergedCells == null)
					UpdateMergedCells();
				return mergedCells;
			}
		}
		internal void UpdateMergedCells() {
			var diagram = (XRDiagramControl)GetDiagram();
			if(diagram == null || XRObject == null)
				return;
			// A fresh list is built each time, so entries from an earlier layout never linger.
			mergedCells = new System.Collections.Generic.List<RowSpanningCellData>();
			foreach(XRTableRowDiagramItem tableRow in Items) {
				foreach(XRTableCellDiagramItem tableCell in tableRow.Items) {
					// Every flag is cleared before the spans are recomputed, so a cell that no
					// longer spans rows loses its flag. Only cells named as RowSpanningCell in the
					// collected data are set back to true below.
					tableCell.IsRowSpanningCell = false;
					RowSpanHelper.PopulateMergedCells(mergedCells, tableCell, diagram);
				}
			}
			foreach(var data in mergedCells)
				data.RowSpanningCell.IsRowSpanningCell = true;
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}
		protected override void OnComponentsCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
			base.OnComponentsCollectionChanged(e);
			// The rows are arranged first, so the merged cells are then computed from the new row
			// layout.
			DevExpress.XtraReports.Native.TableHelper.ArrangeRows(XRObject);
			UpdateMergedCells();
		}
		protected internal override bool ShouldCreateSmartTag { get { return false; } }
		protected override bool ReverseItemsOrder { get { return false; } }
		protected override void InitializeNewXRControl() {
			base.InitializeNewXRControl();
			this.XRObject.BeginInit();
			// A table with no rows gets one row of three cells; a table that already has rows
			// keeps its cells.
			if(this.XRObject.Rows.Count == 0) {
				DevExpress.XtraReports.UI.XRTableRow row = new DevExpress.XtraReports.UI.XRTableRow();
				this.Report.Factory.MarkAsNew(row);
				this.XRObject.Rows.Add(row);
				this.AddNewCell(row);
				this.AddNewCell(row);
				this.AddNewCell(row);
			}
			// Every row and cell weight is reset to 1, existing ones included, so all rows and all
			// cells start with equal weights.
			foreach(DevExpress.XtraReports.UI.XRTableRow row in this.XRObject) {
				row.Weight = 1;
				foreach(DevExpress.XtraReports.UI.XRTableCell cell in row.Cells)
					cell.Weight = 1;
			}
			this.XRObject.EndInit();
		}
		private void AddNewCell(DevExpress.XtraReports.UI.XRTableRow row) {
			// Each new cell gets text paddings and is marked as new through the report factory
			// before it is added to the row.
			DevExpress.XtraReports.UI.XRTableCell cell = new DevExpress.XtraReports.UI.XRTableCell() { Padding = DevExpress.XtraReports.Native.DefaultPaddings.Text };
			this.Report.Factory.MarkAsNew(cell);
			row.Controls.Add(cell);
		}
		protected internal class TableDiagramItemInputElement : DevExpress.Diagram.Core.Native.DiagramItemInputElement {
			readonly XRTableDiagramItem item;
			public TableDiagramItemInputElement(XRTableDiagramItem item, DevExpress.Diagram.Core.Native.ItemInputElementKind kind)
				: base(() => item, kind) {
				this.item = item;
			}
		}
		protected class XRTableDiagramItemController : XRDiagramListController {
			public XRTableDiagramItemController(XRTableDiagramItem item)
				: base(item) {
			}
			protected XRTableDiagramItem Item { get { return (XRTableDiagramItem)base.Item; } }
			protected internal override System.Collections.Generic.IEnumerable<DevExpress.Diagram.Core.IAdorner> CreateAdorners() {
				// The XRAdorner follows the base adorners, and the table selection adorner is
				// added last and made topmost.
				var result = base.CreateAdorners().Concat(new DevExpress.Diagram.Core.IAdorner[] { Diagram.CreateAdorner(new XRAdorner(Item)) });
				result = result.Concat(DevExpress.Internal.LinqExtensions.Yield<DevExpress.Diagram.Core.IAdorner>(Diagram.CreateAdorner(new TableSelectionAdorner(Item)).MakeTopmostEx()));
				return result;
			}
			internal override DevExpress.Diagram.Core.InteractiveLayout.IAdjustment CreateLayoutAdjustment(DevExpress.Diagram.Core.Native.Rect_Angle diagramBounds, DevExpress.Diagram.Core.InteractiveLayout.IActualPaddingInfo actualPaddingInfo) {
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo));
			}
			protected override void UpdateLayout() {
				// The control layout is updated through the helper before the base list layout
				// runs.
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
			internal override bool CanCopyCore() {
				return CanCopyTableItem(Item);
			}
			/// <summary>
			/// A cell counts as copyable whenever all its nested items are, and its own CanCopy is
			/// ignored. Any other item needs CanCopy plus copyable nested items, checked
			/// recursively. Example: a table and rows reporting true, with cells reporting false
			/// but holding only copyable controls, can be copied.
			/// </summary>
			bool CanCopyTableItem(DevExpress.Diagram.Core.IDiagramItem diagramItem) {
				if(diagramItem is XRTableCellDiagramItem)
					return diagramItem.NestedItems.All(x => CanCopyTableItem(x));
				return diagramItem.CanCopy && diagramItem.NestedItems.All(x => CanCopyTableItem(x));
			}
		}
	}
}
