/*
 * Wraps an ExcelDataSource component as a diagram item. It exposes the component through a typed
 * XRObject and supplies a PNG icon along with an SVG alternative.
 */
using DevExpress.DataAccess.Excel;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.DataAccess.Native.Excel;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ExcelDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Hides the base property with a direct cast, so a non-null wrapped object of another type
        /// throws InvalidCastException instead of returning null.
        /// </summary>
        public new ExcelDataSource XRObject { get { return (ExcelDataSource) base.XRObject; } }

        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/ExcelDataSource.png", "Images/SVG/Misc/ExcelDataSource.svg"); }
        }
    }
}
