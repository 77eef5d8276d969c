/*
 * Page header band item with its own default style key and a page-header smart tag view model. The
 * page footer item derives from it and inherits both.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class PageHeaderBandDiagramItem : BandDiagramItem {
        static PageHeaderBandDiagramItem() {
            DependencyPropertyRegistrator<PageHeaderBandDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new PageHeaderBandSmartTagViewModel(reportModel);
        }
    }
}
