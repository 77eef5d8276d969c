/*
 * Presents one report table row in the designer as a horizontal list of cell items and keeps its
 * height, RowHeightF, consistent with its Weight. The relation mirrors the cell width logic:
 * height = Weight × table height ÷ sum of the table's row weights. Setting RowHeightF converts the
 * height back to a weight, and either grows the table (for the last row) or takes the change from
 * the next row. The controller recomputes RowHeightF from Weight after each layout pass. A Locker
 * keeps the two conversions apart, and changes to the row's components rearrange the cells and
 * refresh merged cells.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Diagram.Core.InteractiveLayout;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Internal;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableRowDiagramItem : XRDiagramList {
		public static readonly DependencyProperty RowHeightFProperty;
		protected class XRTableRowDiagramItemController : XRDiagramListController {
			public XRTableRowDiagramItemController(XRTableRowDiagramItem item) : base(item) { }
			public new XRTableRowDiagramItem Item {
				get { return (XRTableRowDiagramItem)base.Item; }
			}
			protected override void UpdateLayout() {
				base.UpdateLayout();
				// Runs after the base layout, so the height reflects the weights the layout has
				// just applied.
				Item.UpdateRowHeightF();
			}
		}
		public float RowHeightF {
			get { return (float)GetValue(RowHeightFProperty); }
			set { SetValue(RowHeightFProperty, value); }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableRowDiagramItemController(this);
		}
		protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Exposes RowHeightF in the property grid under the name "HeightF".
			return DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.RowHeightFProperty, "HeightF", false);
		}
		static XRTableRowDiagramItem() {
			// RowHeightF defaults to 0. Rows cannot be moved and lay out their cells horizontally.
			DependencyPropertyRegistrator<XRTableRowDiagramItem>.New()
				.Register(d => d.RowHeightF, out RowHeightFProperty, 0f, (d, o, e) => d.OnRowHeightFChanged(o, e))
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(OrientationProperty, OrientationKind.Horizontal)
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Shared by OnRowHeightFChanged and UpdateRowHeightF, so a height written by one of them
		/// is not converted back by the other while it runs.
		/// </summary>
		readonly Locker updateRowHeightFLocker = new Locker();
		void OnRowHeightFChanged(float oldValue, float newValue) {
			updateRowHeightFLocker.DoLockedActionIfNotLocked(() => {
				var parentTable = (XRTableDiagramItem)((IDiagramItem)this).ParentItem();
				if(parentTable == null)
					return;
				double totalWeight = parentTable.Items.Cast<XRTableRowDiagramItem>().Select(x => x.Weight).Sum();
				float tableControlHeight = XRObject.Table.HeightF;
				// A table height of 0 is treated as 1 to avoid dividing by zero.
				if(tableControlHeight == 0)
					tableControlHeight = 1;
				var weight = Weight;
				// Converts the height into a weight, using the minimum size as a floor. Example: a
				// 100-high table with two rows of weight 1 (total 2) and a height of 60 gives 60 ×
				// 2 ÷ 100 = 1.2.
				Weight = Math.Max(GetMinSize(), RowHeightF) * totalWeight / tableControlHeight;
				var index = XRObject.Table.Rows.IndexOf(XRObject);
				// The last row grows the table's layout height by the raw change, for example 50 →
				// 60 adds 10.
				if(index == XRObject.Table.Rows.Count - 1) { 
					var size = parentTable.LayoutProperties.ControlSizeF;
					var delta = newValue - oldValue;
					parentTable.LayoutProperties.ControlSizeF = new System.Drawing.SizeF(size.Width, size.Height + delta);
				} else { 
					// Otherwise the next row gives up the weight this row gained, clamped at 0.
					// Going from 1 to 1.2 leaves it at 0.8.
					var neighbour = (XRTableRowDiagramItem)parentTable.Items[index + 1];
					var deltaWeigth = Weight - weight;
					var neighbourWeigth = neighbour.Weight - deltaWeigth;
					neighbour.Weight = Math.Max(0, neighbourWeigth);
				}
			});
		}
		/// <summary>
		/// The inverse conversion, floored at the minimum size. For example, weight 1.2 of a total
		/// of 2 in a 100-high table gives 60. A total weight of 0 counts as 1, and the method
		/// returns early without a parent table or report table.
		/// </summary>
		void UpdateRowHeightF() {
			updateRowHeightFLocker.DoLockedActionIfNotLocked(() => {
				var parent = (XRTableDiagramItem)((IDiagramItem)this).ParentItem();
				if(parent == null || XRObject == null || XRObject.Table == null)
					return;
				double totalWeight = parent.Items.Cast<XRTableRowDiagramItem>().Select(x => x.Weight).Sum();
				if(totalWeight == 0)
					totalWeight = 1;
				float tableControlHeight = XRObject.Table.HeightF;
				float oldWeightF = (float)(Weight * tableControlHeight / totalWeight);
				RowHeightF = Math.Max(GetMinSize(), oldWeightF);
			});
		}
		/// <summary>
		/// Returns the smallest height the layout allows when resizing from any side, converted
		/// with BoundsConverter at this item's DPI. The result is 0 outside a diagram.
		/// </summary>
		float GetMinSize() {
			var diagram = GetDiagram();
			double mimSize = diagram != null ? Controller.Layout.GetMinResizingSize(Sides.Left | Sides.Top | Sides.Right | Sides.Bottom, new DesiredDiagram(diagram)).Value.Height : 0;
			var res = BoundsConverter.ToFloat(mimSize, GetDpi(this));
			return res;
		}
		public new XRTableRow XRObject {
			get { return (XRTableRow)base.XRObject; }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRTableRow.png", "Images/SVG/Controls/XRTableRow.svg"); }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Weight is captured before binding and assigned afterwards, which writes it back to
			// the report row through the one-way-to-source binding.
			var weight = XRObject.Weight;
			SetBinding(WeightProperty, new Binding(BindableBase.GetPropertyName<double>(() => XRObject.Weight)) {
				Source = XRObject,
				Mode = BindingMode.OneWayToSource,
				FallbackValue = weight
			});
			Weight = weight;
		}
		protected override void OnComponentsCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
			base.OnComponentsCollectionChanged(e);
			// When cell items are added or removed, the report row's cells are rearranged, and the
			// parent table refreshes its merged cells if a parent exists.
			TableHelper.ArrangeCells(XRObject);
			DevExpress.Internal.MayBe.Do((XRTableDiagramItem)ParentItem, x => x.UpdateMergedCells());
		}
		protected override bool ReverseItemsOrder {
			get {
				return false;
			}
		}
	}
}
