/*
 * Gives EFDataSourceDiagramItem its report explorer icon. The icon is looked up by a single
 * resource key, with no SVG path, unlike the items that pass both a PNG and an SVG path.
 */
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class EFDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/EFDataSource"); }
        }
    }
}
