/*
 * Diagram item for a panel report control, which holds other controls and shows placeholder text
 * while it is empty. The constructor creates the layout properties and registers them on the item.
 * InitializeCore later binds them to XRObject, so the report object must be available by then. The
 * controller adds a report adorner, wraps the base layout adjustment with
 * ReportElementDiagramItemHelper, and updates the control layout before running the base layout
 * update.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Utils.Extensions;
using DevExpress.Xpf.Reports;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPanelDiagramItem : XRControlDiagramContainer, IReportElementDiagramItem {
		protected class XRPanelDiagramItemController : XRControlDiagramContainerController {
			public XRPanelDiagramItemController(XRPanelDiagramItem item) : base(item) { }
			protected XRPanelDiagramItem Item { get { return (XRPanelDiagramItem)base.Item; } }

			protected internal override System.Collections.Generic.IEnumerable<DevExpress.Diagram.Core.IAdorner> CreateAdorners() {
				return base.CreateAdorners().Concat(new [] { Diagram.CreateAdorner(new XRAdorner(Item)) });
			}
			internal override DevExpress.Diagram.Core.InteractiveLayout.IAdjustment CreateLayoutAdjustment(DevExpress.Diagram.Core.Native.Rect_Angle diagramBounds, DevExpress.Diagram.Core.InteractiveLayout.IActualPaddingInfo actualPaddingInfo) {
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo));
			}
			protected override void UpdateLayout() {
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
		}
		static readonly DependencyPropertyKey PanelTextPropertyKey;
		public static readonly DependencyProperty PanelTextProperty;
		/// <summary>
		/// Registers PanelText as read-only, with the localized empty-panel text as its default, so
		/// a new panel shows the placeholder before Items ever changes.
		/// </summary>
		static XRPanelDiagramItem() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XRPanelDiagramItem>.New()
				.RegisterReadOnly(d => d.PanelText, out PanelTextPropertyKey, out PanelTextProperty, EmptyPanelText)
				.OverrideDefaultStyleKey();
		}

		public readonly ReportElementLayoutProperties LayoutProperties;
		public XRPanelDiagramItem()
			: base(false) {
			LayoutProperties = new ReportElementLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
			// PanelText is recomputed on every change to Items; the constructor does not set it,
			// because the registered default already covers the initial empty state.
			Items.CollectionChanged += (s, e) => UpdateText();
		}

		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties { get { return LayoutProperties; } }
		static string EmptyPanelText { get { return ReportStringId.UD_ReportExplorerEmptyPanelText.GetString(); } }
		public string PanelText {
			get { return (string)GetValue(PanelTextProperty); }
			private set { SetValue(PanelTextPropertyKey, value); }
		}
		void UpdateText() {
			// Null hides the placeholder: adding the first control sets PanelText to null, and
			// removing the last one restores the empty-panel text.
			PanelText = Items.Count == 0 ? EmptyPanelText : null;
		}
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRPanel.png", "Images/SVG/Controls/XRPanel.svg"); } }

		/// <summary>
		/// Table of contents items cannot be placed in a panel; every other item type is accepted
		/// here.
		/// </summary>
		protected internal override bool CanAddItem(DevExpress.Xpf.Diagram.DiagramItem item) { return !(item is XRTableOfContentsDiagramItem); }

		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRPanelDiagramItemController(this);
		}

		protected internal override bool ShouldCreateSmartTag { get { return false; } }

		protected override bool ReverseItemsOrder { get { return true; } }

		protected override void InitializeCore() {
			base.InitializeCore();
			ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}
	}
}
