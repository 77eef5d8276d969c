/*
 * Represents a pivot grid field as a deletable diagram item that stores its own rectangle and its
 * selected and hot flags. When its selection changes, it asks its parent pivot grid item to
 * refresh the selection. FontData pairs a font with a flag saying whether to use it.
 */
using System.Drawing;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI.PivotGrid;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPivotGridFieldDiagramItem : XRComponentDiagramItem {
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/Component.png", "Images/SVG/Controls/XRControl.svg"); } }
		public RectangleF Rect { get; set; }
		public bool IsFieldSelected { get; set; }
		public bool IsFieldHot { get; set; }
		protected override void InitializeCore() {
			base.InitializeCore();
			XRDiagramItemBase.SetOnIsSelectedChangedAction(this, OnIsSelectedChanged);
		}
		/// <summary>
		/// When the parent is not an XRPivotGridDiagramItem, the cast yields null and Do skips the
		/// update.
		/// </summary>
		void OnIsSelectedChanged() {
			(this.ParentItem() as XRPivotGridDiagramItem).Do(pivot => pivot.UpdateSelection());
		}
		public XRPivotGridField XRObject { get { return (XRPivotGridField)base.XRObject; } }
		/// <summary>
		/// Makes fields deletable by default and gives them their own default style key.
		/// </summary>
		static XRPivotGridFieldDiagramItem() {
			DependencyPropertyRegistrator<XRPivotGridFieldDiagramItem>.New()
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true)
				.OverrideDefaultStyleKey();
		}
	}
	class FontData {
		public FontData(Font font, bool useFont) {
			Font = font;
			UseFont = useFont;
		}
		public Font Font { get; private set; }
		public bool UseFont { get; private set; }
	}
}
