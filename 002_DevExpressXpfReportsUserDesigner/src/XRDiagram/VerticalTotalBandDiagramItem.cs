/*
 * The diagram item for the vertical total band uses its own default style key. Its
 * GetSmartTagViewModel returns a vertical total band smart tag view model built from the report
 * model.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram{
	public class VerticalTotalBandDiagramItem : VerticalBandDiagramItemBase {
		static VerticalTotalBandDiagramItem() {
			DependencyPropertyRegistrator<VerticalTotalBandDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new VerticalTotalBandSmartTagViewModel(reportModel);
		}
	}
}
