/*
 * Presents a SqlDataSource's queries to the property grid under the fixed name EditableQueries,
 * typed as XRSqlQueryCollection.
 */
using System;
using System.ComponentModel;
using DevExpress.DataAccess.Sql;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class EditableQueriesPropertyDescriptor : EditableCollectionPropertyDescriptor {
        public const string PropertyName = "EditableQueries";

        public EditableQueriesPropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor) { }
        public override string Name { get { return PropertyName; } }
        public override Type PropertyType { get { return typeof(XRSqlQueryCollection); } }
        public override object GetValue(object component) {
            // Each read builds a new collection around the component rather than returning a
            // stored one. A component that is not a SqlDataSource makes this cast throw
            // InvalidCastException.
            return new XRSqlQueryCollection((SqlDataSource)component);
        }
    }
}
