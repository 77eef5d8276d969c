/*
 * Diagram item for a report zip-code control. It registers its own default style key, casts the
 * wrapped object to XRZipCode, and supplies the zip-code icon as a PNG and an SVG resource. It
 * declares no smart tag or extra editable properties of its own.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRZipCodeDiagramItem : SimpleXRControlDiagramItem {
        /// <summary>
        /// Gives this item a type-specific default style key for WPF template lookup.
        /// </summary>
        static XRZipCodeDiagramItem() {
            DependencyPropertyRegistrator<XRZipCodeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }

        public XRZipCodeDiagramItem() : base(true) { }
        public new XRZipCode XRObject { get { return (XRZipCode)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRZipCode.png", "Images/SVG/Controls/XRZipCode.svg"); } }
    }
}
