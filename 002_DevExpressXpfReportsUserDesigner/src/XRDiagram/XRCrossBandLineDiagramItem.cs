/*
 * Diagram item for an XRCrossBandLine, built on XRCrossBandControlDiagramItem. It overrides the
 * default style key, casts XRObject, supplies a PNG and SVG icon, and returns
 * XRCrossBandLineSmartTagViewModel for its smart tag.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRCrossBandLineDiagramItem : XRCrossBandControlDiagramItem {
        static XRCrossBandLineDiagramItem() {
            DependencyPropertyRegistrator<XRCrossBandLineDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public new XRCrossBandLine XRObject { get { return (XRCrossBandLine)base.XRObject; } }
        public override ImageSource Icon { 
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRCrossbandLine.png", "Images/SVG/Controls/XRCrossBandLine.svg"); } 
        }
        /// <summary>
        /// ShouldCreateSmartTag is left to the cross-band base, so this method only decides which
        /// view model type is built from the report model.
        /// </summary>
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRCrossBandLineSmartTagViewModel(reportModel);
        }
    }
}
