/*
 * Diagram item for an XRGauge control. It passes false to the base constructor, overrides the
 * default style key, exposes the control as a typed XRObject, and turns on a smart tag backed by
 * XRGaugeSmartTagViewModel.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRGaugeDiagramItem : SimpleXRControlDiagramItem {
        /// <summary>
        /// Passes false to the base, unlike the bar code and check box items, which pass true.
        /// </summary>
        public XRGaugeDiagramItem() : base(false) { }
        static XRGaugeDiagramItem() {
            DependencyPropertyRegistrator<XRGaugeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public new XRGauge XRObject { get { return (XRGauge)base.XRObject; } }
        public override ImageSource Icon { 
            // Uses GetDXImageSource with a WPF pack URI into the DevExpress.Images assembly for
            // the PNG, rather than the relative paths that the sibling items pass to
            // GetImageSource.
            get { return DevExpress.Xpf.Reports.UserDesigner.Native.ReportDesignerImageLoader.GetDXImageSource("pack://application:,,,/DevExpress.Images;component/Images/Gauges/GaugeStyleFullCircular_16x16.png", "Images/SVG/Controls/XRGauge.svg"); } 
        }
        
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRGaugeSmartTagViewModel(reportModel);
        }
    }
}
