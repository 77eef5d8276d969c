/*
 * Adapts a PropertyDescriptor to IBoundProperty as a leaf column. Name, display name and type come
 * from the descriptor. The column reports no children, no parent, and is neither an aggregate nor
 * a list.
 */
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class ColumnData : IBoundProperty {
        readonly PropertyDescriptor property;

        public ColumnData(PropertyDescriptor property) {
            this.property = property;
        }

        List<IBoundProperty> IBoundProperty.Children { get { throw new NotImplementedException(); } }
        string IBoundProperty.DisplayName { get { return property.DisplayName; } }
        /// <summary>
        /// The column always reports no children and a null Parent, so trees treat it as a leaf.
        /// </summary>
        bool IBoundProperty.HasChildren { get { return false; } }
        bool IBoundProperty.IsAggregate { get { return false; } }
        bool IBoundProperty.IsList { get { return false; } }
        string IBoundProperty.Name { get { return property.Name; } }
        IBoundProperty IBoundProperty.Parent { get { return null; } }
        Type IBoundProperty.Type { get { return property.PropertyType; } }
    }
}
