/*
 * The diagram item for the vertical detail band uses its own default style and its own smart tag
 * view model. Its CanDeleteBand returns false, so the band is reported as one that cannot be
 * deleted.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram{
	public class VerticalDetailBandDiagramItem : VerticalBandDiagramItemBase {
		static VerticalDetailBandDiagramItem() {
			DependencyPropertyRegistrator<VerticalDetailBandDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}

		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new VerticalDetailBandSmartTagViewModel(reportModel);
		}

		protected internal override bool CanDeleteBand {
			get { return false; }
		}
	}
}
