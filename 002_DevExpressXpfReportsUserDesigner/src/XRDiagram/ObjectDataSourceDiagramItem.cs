/*
 * Exposes an ObjectDataSource component through a typed XRObject. Its explorer icon is looked up
 * by a single resource key, without an SVG alternative.
 */
using System.Windows.Media;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ObjectDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Direct cast, so a non-null wrapped object that is not an ObjectDataSource throws
        /// InvalidCastException.
        /// </summary>
        public new ObjectDataSource XRObject { get { return (ObjectDataSource)base.XRObject; } }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/ObjectDataSource"); }
        }
    }
}
