/*
 * Diagram item for a report sub-band: it can be resized, anchors to the bottom, reverses its child
 * order and lists the SubBand's controls. Its layout properties are bound to the SubBand when
 * initialized. Its controller keeps the item height equal to the bound band height and combines a
 * height adjustment with the base layout adjustment.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Internal;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class SubBandDiagramItem : BandDiagramItemBase {
		public new SubBand XRObject { get { return (SubBand)base.XRObject; } }
		public SubBandDiagramItem() {
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		static SubBandDiagramItem() {
			DependencyPropertyRegistrator<SubBandDiagramItem>.New()
				.OverrideMetadata(CanResizeProperty, true)
				.OverrideDefaultStyleKey();
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Binds a second time, after base initialization, this time outside the report's
			// update batch.
			BindLayoutProperties();
		}
		protected override void BindLayoutProperties() {
			BandLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new SubBandSmartTagViewModel(reportModel);
		}
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new SubBandController(this);
		}
		protected override IList<XRControl> GetComponentCollection() {
			return ListAdapter<XRControl>.FromObjectList(XRObject.Controls);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Exposes the band-height descriptor under the name HeightF in place of an existing
			// HeightF entry. Without one the list stays unchanged, because force isn't set.
			return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.BandHeightFProperty, "HeightF");
		}
		protected override void BindAnchorsProperty() {
			Anchors = Sides.Bottom;
		}
		protected override bool ReverseItemsOrder { get { return true; } }
		protected class SubBandController : BandDiagramItemControllerBase {
			public SubBandController(SubBandDiagramItem item)
				: base(item) {
			}
			protected SubBandDiagramItem Item { get { return (SubBandDiagramItem)base.Item; } }
			protected override void UpdateLayout() {
				// Height is copied from the bound band height before the base layout pass runs.
				Item.Height = Item.LayoutProperties.BandHeight;
				base.UpdateLayout();
			}
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new Layout.SubBandLayoutBehavior());
			}
			/// <summary>
			/// The extra adjustment writes the height of the new diagram bounds into
			/// BandHeightProperty alongside the base adjustment. Resizing the item to 120 high sets
			/// the band height to 120.
			/// </summary>
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
				var adjustment = base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo);
				return new CombinedAdjustment(new IAdjustment[] { new DevExpress.Diagram.Core.InteractiveLayout.DoubleAdjustment(Item, XRDiagramItemProperties.BandHeightProperty, () => diagramBounds.Rect.Height), adjustment });
			}
		}
	}
}
