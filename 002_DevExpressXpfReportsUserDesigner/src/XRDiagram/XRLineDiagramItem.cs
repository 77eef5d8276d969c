/*
 * Diagram item for a report line control. It registers its own default style key, supplies the
 * line icon as a PNG and an SVG resource, and casts the wrapped object to XRLine. Its smart tag is
 * always enabled, and the tag is backed by an XRLineSmartTagViewModel built from the report model.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Utils;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRLineDiagramItem : SimpleXRControlDiagramItem {
        public XRLineDiagramItem() : base(false) { }
        /// <summary>
        /// Overriding the default style key lets WPF find a style for this exact type rather than
        /// for the base item.
        /// </summary>
        static XRLineDiagramItem() {
            DependencyPropertyRegistrator<XRLineDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public new XRLine XRObject { get { return (XRLine)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRLine.png", "Images/SVG/Controls/XRLine.svg"); } }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRLineSmartTagViewModel(reportModel);
        }
    }
}
