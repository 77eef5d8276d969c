// Stand-in for DevExpress (FieldList part, round 5), written from 002's calls.
using System;
using System.Linq.Expressions;

namespace DevExpress.Diagram.Core {
    public partial class SelectionModel<T> {
        // Sets the value the selection shows for the property, which may be of another type than the property
        // itself when a property converter stands between them (a field name shown as a BindingData).
        public void SetPropertyValueCore<TProperty>(Expression<Func<T, TProperty>> property, object value) { SetPropertyValue(PathOf(property), value); }
    }
}
