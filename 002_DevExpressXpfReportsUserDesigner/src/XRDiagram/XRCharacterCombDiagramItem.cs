/*
 * Diagram item for a character comb control with its own default style and a character comb icon
 * in raster or SVG form. It always asks for a smart tag, whose view model is built from the report
 * item passed in.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRCharacterCombDiagramItem : SimpleXRControlDiagramItem {
		static XRCharacterCombDiagramItem() {
			DependencyPropertyRegistrator<XRCharacterCombDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRCharacterCombDiagramItem()
			: base(true) {
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRCharacterComb.png", "Images/SVG/Controls/XRCharacterComb.svg"); }
		}
		/// <summary>
		/// The cast throws if the wrapped object is not an XRCharacterComb.
		/// </summary>
		public new XRCharacterComb XRObject {
			get { return (XRCharacterComb)base.XRObject; }
		}
		protected internal override bool ShouldCreateSmartTag {
			get { return true; }
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new XRCharacterCombSmartTagViewModel(reportModel);
		}
	}
}
