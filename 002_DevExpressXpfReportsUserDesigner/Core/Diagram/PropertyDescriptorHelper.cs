// Property descriptor helpers that 002's property descriptors, editors and behaviours call
// (PropertyDescriptorHelper.GetProperty / GetPropertyDescriptors / GetPropertyValueDescriptorsCore,
// PropertyDescriptor.ConcatAttributes); the copy lacks them. Written from those callers, on TypeDescriptor.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DevExpress.Diagram.Core.Native {
    public static class PropertyDescriptorHelper {
        // The descriptor of the property the expression reads, e.g. (XRShape x) => x.Shape.
        public static PropertyDescriptor GetProperty<T, TProperty>(Expression<Func<T, TProperty>> property) {
            Expression body = property.Body;
            if(body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            return TypeDescriptor.GetProperties(typeof(T))[((MemberExpression)body).Member.Name];
        }
        public static PropertyDescriptorCollection GetPropertyDescriptors(object obj) {
            return obj == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(obj);
        }
        // The properties of valueOwner, the value that propertyValueDescriptor reads from component;
        // a converter that lists properties for that value is asked first.
        public static PropertyDescriptorCollection GetPropertyValueDescriptorsCore(object component, object valueOwner, PropertyDescriptor propertyValueDescriptor) {
            TypeConverter converter = propertyValueDescriptor == null ? null : propertyValueDescriptor.Converter;
            if(converter != null && converter.GetPropertiesSupported())
                return converter.GetProperties(valueOwner) ?? PropertyDescriptorCollection.Empty;
            return GetPropertyDescriptors(valueOwner);
        }
        public static PropertyDescriptor ConcatAttributes(this PropertyDescriptor property, params Attribute[] attributes) {
            return new AttributedPropertyDescriptor(property, attributes);
        }

        // The same property, with the given attributes added to (or replacing those of the same type in) its own.
        class AttributedPropertyDescriptor : PropertyDescriptor {
            readonly PropertyDescriptor property;
            public AttributedPropertyDescriptor(PropertyDescriptor property, Attribute[] attributes) : base(property, attributes) {
                this.property = property;
            }
            public override Type ComponentType { get { return property.ComponentType; } }
            public override bool IsReadOnly { get { return property.IsReadOnly; } }
            public override Type PropertyType { get { return property.PropertyType; } }
            public override TypeConverter Converter { get { return property.Converter; } }
            public override bool CanResetValue(object component) { return property.CanResetValue(component); }
            public override object GetValue(object component) { return property.GetValue(component); }
            public override void ResetValue(object component) { property.ResetValue(component); }
            public override void SetValue(object component, object value) { property.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return property.ShouldSerializeValue(component); }
        }
    }
}
