/*
 * The diagram item for the vertical header band uses its own default style key. Its
 * GetSmartTagViewModel returns a vertical header band smart tag view model built from the report
 * model.
 */
using DevExpress.Data.ExpressionEditor;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram{
	public class VerticalHeaderBandDiagramItem : VerticalBandDiagramItemBase {

		static VerticalHeaderBandDiagramItem() {
			DependencyPropertyRegistrator<VerticalHeaderBandDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}

		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new VerticalHeaderBandSmartTagViewModel(reportModel);
		}
	}
}
