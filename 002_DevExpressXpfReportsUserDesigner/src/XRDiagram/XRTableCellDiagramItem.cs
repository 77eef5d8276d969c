/*
 * Presents one report table cell in the designer diagram and keeps its width in report units,
 * CellWidthF, consistent with its Weight. The two are tied by width = Weight × table width ÷ sum
 * of the weights of the cells in the row. Setting CellWidthF converts the width back to a weight.
 * For the last cell the table widens; for any other cell the next cell gives up the weight this
 * one gains. The controller's UpdateLayout recomputes CellWidthF from Weight, and a shared Locker
 * keeps these two conversions from re-entering each other. Weight and RowSpan are written to the
 * report cell through bindings, and a RowSpan change refreshes selection and the table's merged
 * cells.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableCellDiagramItem : XRControlDiagramContainer {
		public static readonly DependencyProperty CellWidthFProperty;
		public static readonly DependencyProperty IsRowSpanningCellProperty;
		public static readonly DependencyProperty RowSpanProperty;
		protected class XRTableCellDiagramItemController : XRControlDiagramContainerController {
			public XRTableCellDiagramItemController(XRTableCellDiagramItem item) : base(item) { }
			public new XRTableCellDiagramItem Item {
				get { return (XRTableCellDiagramItem)base.Item; }
			}
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				// Adds a non-hit-testable table-cell adorner to the base adorners, plus a
				// smart-tag adorner when ShouldCreateSmartTag is true, which it is for this class.
				var adorners = base.CreateAdorners().Concat(new IAdorner[] { Diagram.CreateAdorner(new XRTableCellAdorner(Item) { IsHitTestVisible = false }) });
				if(!Item.ShouldCreateSmartTag)
					return adorners;
				return adorners.Concat(DevExpress.Mvvm.Native.LinqExtensions.Yield<IAdorner>(Diagram.CreateAdorner(new XRControlSmartTagAdorner(Item))));
			}
			/// <summary>
			/// For a row-spanning cell, the in-place editor keeps the base width, but its height is
			/// the sum of the heights of all cells in the span group. For example, a span over
			/// cells 25 and 30 high gives an editor 55 high.
			/// </summary>
			internal override Rect GetInplaceEditAdornerBounds() {
				var bounds = base.GetInplaceEditAdornerBounds();
				if(!Item.IsRowSpanningCell)
					return bounds;
				var rowSpanningCells = XRTableExtensions.GetAllSpanningCellsInGroups(DevExpress.Mvvm.Native.LinqExtensions.Yield(Item), true);
				return MathHelper.SetSize(bounds, new Size(bounds.Width, rowSpanningCells.Sum(x => x.Bounds().Height)));
			}
			/// <summary>
			/// After the base layout, the width is recomputed from the weight and merged cells are
			/// refreshed. The selection is rebuilt only when the report layout is loaded and this
			/// cell is both selected and row-spanning.
			/// </summary>
			protected override void UpdateLayout() {
				base.UpdateLayout();
				if(Item.Table != null && Item.Report != null) {
					Item.UpdateCellWidthF();
					Item.Table.UpdateMergedCells();
					if(Item.Report.LayoutIsLoaded && Item.IsRowSpanningCell && Diagram.SelectedItems.Contains(Item)) {
						Diagram.Selection().UpdateSelectedItems();
					}
				}
			}
		}
		public float CellWidthF {
			get { return (float)GetValue(CellWidthFProperty); }
			set { SetValue(CellWidthFProperty, value); }
		}
		public bool IsRowSpanningCell {
			get { return (bool)GetValue(IsRowSpanningCellProperty); }
			set { SetValue(IsRowSpanningCellProperty, value); }
		}
		public int RowSpan {
			get { return (int)GetValue(RowSpanProperty); }
			set { SetValue(RowSpanProperty, value); }
		}
		public XRTableCellDiagramItem() : base(true) { }
		/// <summary>
		/// CellWidthF and RowSpan default to 0, and cells cannot be moved or copied on their own.
		/// They use a table-cell selection layer.
		/// </summary>
		static XRTableCellDiagramItem() {
			DependencyPropertyRegistrator<XRTableCellDiagramItem>.New()
				.Register(d => d.CellWidthF, out CellWidthFProperty, 0f, (d, o, e) => d.OnCellWidthFChanged(o, e))
				.Register(d => d.IsRowSpanningCell, out IsRowSpanningCellProperty, false)
				.Register(d => d.RowSpan, out RowSpanProperty, 0, d => d.OnRowSpanChanged())
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanCopyProperty, false)
				.OverrideMetadata(DiagramItem.SelectionLayerProperty, new TableCellSelectionLayer())
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// A cell's parent item is its row, and the row's parent is the table. The result is null
		/// when the cell has no parent item.
		/// </summary>
		internal XRTableDiagramItem Table {
			get { return (XRTableDiagramItem)DevExpress.Mvvm.Native.MayBe.With(ParentItem, x => x.ParentItem); }
		}
		/// <summary>
		/// Does nothing while the item is not in a diagram.
		/// </summary>
		void OnRowSpanChanged() {
			var diagram = (XRDiagramControl)GetDiagram();
			if(diagram == null)
				return;
			diagram.Selection().UpdateSelectedItems();
			Table.UpdateMergedCells();
		}
		/// <summary>
		/// Exposes CellWidthF in the property grid under the name "WidthF", and RowSpan under the
		/// report cell's RowSpan property name.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return DiagramItemPropertyHelper.InjectProperty(
				DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), 
					XRDiagramItemProperties.CellWidthFProperty, "WidthF", false),
					XRDiagramItemProperties.RowSpanProperty, DevExpress.Mvvm.Native.ExpressionHelper.GetPropertyName<XRTableCell, int>(x => x.RowSpan), false);
		}
		/// <summary>
		/// Table-of-contents items cannot be dropped into a cell; every other item can.
		/// </summary>
		protected internal override bool CanAddItem(DiagramItem item) {
			return !(item is XRTableOfContentsDiagramItem);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableCellDiagramItemController(this);
		}
		public override ImageSource Icon {
			get {
				return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRTableCell.png", "Images/SVG/Controls/XRTableCell.svg");
			}
		}
		/// <summary>
		/// Shared by OnCellWidthFChanged and UpdateCellWidthF, so a value written by one of them is
		/// not converted back by the other while it runs.
		/// </summary>
		readonly Locker updateCellWidthFLocker = new Locker();
		void OnCellWidthFChanged(float oldValue, float newValue) {
			updateCellWidthFLocker.DoLockedActionIfNotLocked(() => {
				var parentRow = (XRTableRowDiagramItem)((IDiagramItem)this).ParentItem();
				if(parentRow == null)
					return;
				double totalWeight = parentRow.Items.Cast<XRTableCellDiagramItem>().Sum(x => x.Weight);
				float tableControlWidth = XRObject.Row.Table.WidthF;
				// A table width of 0 is treated as 1 so the division below cannot divide by zero.
				if(tableControlWidth == 0)
					tableControlWidth = 1;
				var weigth = Weight;
				// Converts the width into a weight, using the minimum size as a floor. Example: a
				// 300-wide table, three cells of weight 1 (total 3) and a width of 150 give 150 ×
				// 3 ÷ 300 = 1.5.
				Weight = Math.Max(GetMinSize(), CellWidthF) * totalWeight / tableControlWidth;
				var index = XRObject.Row.Cells.IndexOf(XRObject);
				// The last cell has no right neighbour, so the table's layout width grows by the
				// raw change; 100 → 120 widens the table by 20.
				if(index == XRObject.Row.Cells.Count - 1) {
					var parentTable = (XRTableDiagramItem)((IDiagramItem)parentRow).ParentItem();
					var size = parentTable.LayoutProperties.ControlSizeF;
					var delta = newValue - oldValue;
					parentTable.LayoutProperties.ControlSizeF = new System.Drawing.SizeF(size.Width + delta, size.Height);
				} else {
					// Otherwise the next cell loses the weight this cell gained, clamped at 0.
					// Going from 1 to 1.5 leaves a neighbour of 1 at 0.5.
					var neighbour = (XRTableCellDiagramItem)parentRow.Items[index + 1];
					var deltaWeight = Weight - weigth;
					var neighbourWeight = neighbour.Weight - deltaWeight;
					neighbour.Weight = Math.Max(0, neighbourWeight);
				}
			});
		}
		/// <summary>
		/// The inverse conversion, floored at the minimum size. For example, weight 1.5 of a total
		/// of 3 in a 300-wide table gives 150. It returns early when the row, the report cell, its
		/// row or its table is missing.
		/// </summary>
		void UpdateCellWidthF() {
			updateCellWidthFLocker.DoLockedActionIfNotLocked(() => {
				var parentRow = (XRTableRowDiagramItem)((IDiagramItem)this).ParentItem();
				if(parentRow == null || XRObject == null || DevExpress.Mvvm.Native.MayBe.With(XRObject.Row, x => x.Table) == null)
					return;
				double totalWeight = parentRow.Items.Cast<XRTableCellDiagramItem>().Sum(x => x.Weight);
				// A total weight of 0 is treated as 1 to avoid dividing by zero.
				if(totalWeight == 0)
					totalWeight = 1;
				float tableControlWidth = XRObject.Row.Table.WidthF;
				float oldWeightF = (float)(Weight * tableControlWidth / totalWeight);
				CellWidthF = Math.Max(GetMinSize(), oldWeightF);
			});
		}
		/// <summary>
		/// Returns the smallest width the layout allows when resizing from any side, converted with
		/// BoundsConverter at this item's DPI. The result is 0 when the item is not in a diagram.
		/// </summary>
		float GetMinSize() {
			var diagram = GetDiagram();
			double mimSize = diagram != null ? Controller.Layout.GetMinResizingSize(Sides.Left | Sides.Top | Sides.Right | Sides.Bottom, new DesiredDiagram(diagram)).Value.Width : 0;
			var res = BoundsConverter.ToFloat(mimSize, GetDpi(this));
			return res;
		}
		public new XRTableCell XRObject {
			get { return (XRTableCell)base.XRObject; }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// The report table is wrapped in BeginInit/EndInit while the bindings are set up.
			// Weight and RowSpan are captured from the cell first and assigned afterwards, which
			// writes them back to the cell through the one-way-to-source bindings.
			var parentTable = DevExpress.Internal.MayBe.With(XRObject.Row, x => x.Table);
			DevExpress.Internal.MayBe.Do(parentTable, x => x.BeginInit());
			var weight = XRObject.Weight;
			int rowspan = XRObject.RowSpan;
			SetBinding(WeightProperty, new Binding(BindableBase.GetPropertyName<double>(() => XRObject.Weight)) {
				Source = XRObject,
				Mode = BindingMode.OneWayToSource,
				FallbackValue = weight
			});
			SetBinding(RowSpanProperty, new Binding(BindableBase.GetPropertyName<int>(()=>XRObject.RowSpan)) {
				Source = XRObject,
				Mode = BindingMode.OneWayToSource,
				FallbackValue = rowspan
			});
			Weight = weight;
			RowSpan = rowspan;
			DevExpress.Internal.MayBe.Do(parentTable, x => x.EndInit());
		}
		protected override bool ReverseItemsOrder {
			get {
				return true;
			}
		}
		protected internal override bool ShouldCreateSmartTag {
			get { return true; }
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new XRTableCellSmartTagViewModel(reportModel);
		}
	}
}
