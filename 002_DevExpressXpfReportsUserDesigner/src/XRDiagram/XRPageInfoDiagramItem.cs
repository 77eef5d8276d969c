/*
 * Diagram item for a report page-info control. It registers its own default style key, supplies
 * the page-info icon as a PNG and an SVG resource, and casts the wrapped object to XRPageInfo. Its
 * smart tag is always enabled, and the tag is backed by an XRPageInfoSmartTagViewModel built from
 * the report model.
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
    public class XRPageInfoDiagramItem : SimpleXRControlDiagramItem {
        public XRPageInfoDiagramItem() : base(false) { }
        /// <summary>
        /// Registers a type-specific default style key so WPF applies the template for this item
        /// and not the base item's.
        /// </summary>
        static XRPageInfoDiagramItem() {
            DependencyPropertyRegistrator<XRPageInfoDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public new XRPageInfo XRObject { get { return (XRPageInfo)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRPageInfo.png", "Images/SVG/Controls/XRPageInfo.svg"); } }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRPageInfoSmartTagViewModel(reportModel);
        }
    }
}
