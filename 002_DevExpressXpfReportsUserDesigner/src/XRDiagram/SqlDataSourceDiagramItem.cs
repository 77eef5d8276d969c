/*
 * Exposes an SqlDataSource component as a diagram item, with a fixed icon and its Queries
 * collection added to the editable properties.
 */
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.Data.Utils.QueryBuilder;
using DevExpress.DataAccess.Sql;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Linq;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class SqlDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Casts the base XRObject, so the wrapped object must be an SqlDataSource or the getter
        /// throws.
        /// </summary>
        public new SqlDataSource XRObject { get { return (SqlDataSource)base.XRObject; } }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/SqlDataSource.png", "Images/SVG/Misc/SqlDataSource.svg"); }
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Queries is wrapped in EditableQueriesPropertyDescriptor and then in a proxy
            // descriptor that reads it from XRObject. It is appended after the base properties.
            return base.GetEditableProperties().Concat(new PropertyDescriptor[]{
                XRProxyPropertyDescriptor.Create<SqlDataSourceDiagramItem>(null, new EditableQueriesPropertyDescriptor(ExpressionHelper.GetProperty<SqlDataSource, SqlQueryCollection>(x => x.Queries)), x => x.XRObject)
            });
        }
    }
}
