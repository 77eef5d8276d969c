/*
 * Wraps the property descriptors of a report object so that a property grid bound to a diagram
 * item reads and writes the report object instead. Two static registries hold the value
 * converters: one keyed by declaring type and property name, and one matched by property type
 * only. Create picks one converter per property. Each later GetValue, SetValue, reset or
 * serialization check first maps the grid's component to the report object through
 * getRealComponent and then converts the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// Shows a property of a report object (found through getRealComponent) as a property of the
    /// diagram item that stands for it. A registered IXRPropertyConverter turns the report's value
    /// type into the one the designer edits (e.g. a drawing Color into a WPF Color) and back.
    /// </summary>
    public class XRProxyPropertyDescriptor : PropertyDescriptor {
        /// <summary>
        /// This list holds converters matched by property type alone; LastOrDefault lets a later
        /// registration override an earlier one for the same type.
        /// </summary>
        static readonly List<IXRPropertyConverter> converters = new List<IXRPropertyConverter>();
        /// <summary>
        /// This dictionary is keyed by the declaring type and the property name, and registering
        /// the same pair again replaces the old converter.
        /// </summary>
        static readonly Dictionary<Tuple<Type, string>, IXRPropertyConverter> propertyConverters = new Dictionary<Tuple<Type, string>, IXRPropertyConverter>();

        public static void RegisterConverter(IXRPropertyConverter converter) {
            converters.Add(converter);
        }
        /// <summary>
        /// For x =&gt; x.Prop where Prop is a value type, the compiler boxes it to object through a
        /// Convert node, which is unwrapped here. A body that is not a member access makes the
        /// MemberExpression cast throw.
        /// </summary>
        public static void RegisterPropertyConverter<T>(Expression<Func<T, object>> propertyExpression, IXRPropertyConverter propertyConverter) {
            Expression body = propertyExpression.Body;
            if(body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            RegisterPropertyConverter(typeof(T), ((MemberExpression)body).Member.Name, propertyConverter);
        }
        public static void RegisterPropertyConverter(Type type, string property, IXRPropertyConverter propertyConverter) {
            propertyConverters[Tuple.Create(type, property)] = propertyConverter;
        }
        static IXRPropertyConverter FindConverter(PropertyDescriptor property) {
            // The search walks from the property's component type up through its base types. For
            // example, a converter registered on a base type for "BackColor" is found for a
            // derived control's BackColor, and the more derived registration wins when both exist.
            for(Type type = property.ComponentType; type != null; type = type.BaseType) {
                IXRPropertyConverter converter;
                if(propertyConverters.TryGetValue(Tuple.Create(type, property.Name), out converter))
                    return converter;
            }
            // If no name-based registration exists, the search falls back to a type match, and the
            // result is null when nothing matches.
            return converters.LastOrDefault(x => x.PropertyType == property.PropertyType);
        }

        public static PropertyDescriptor Create<TOwner>(Attribute[] attributes, PropertyDescriptor property, Func<TOwner, object> getRealComponent) {
            // The converter is fixed at creation, so converters registered afterwards do not reach
            // descriptors that already exist. The cast to TOwner throws when the grid passes
            // another component.
            return new XRProxyPropertyDescriptor(property, attributes, x => getRealComponent((TOwner)x), FindConverter(property));
        }
        /// <summary>The browsable properties of the owner's report object, each shown through a proxy.</summary>
        public static IEnumerable<PropertyDescriptor> GetXRProxyDescriptors<TOwner>(Attribute[] attributes, object component, TOwner owner, Func<TOwner, object> getRealComponent,
            ITypeDescriptorContext context, TypeConverter typeConverter) {
            object realComponent = getRealComponent(owner);
            if(realComponent == null)
                return Enumerable.Empty<PropertyDescriptor>();
            // The type converter's own property list is used when it supports one; otherwise only
            // browsable properties are listed.
            PropertyDescriptorCollection properties = typeConverter != null && typeConverter.GetPropertiesSupported(context)
                ? typeConverter.GetProperties(context, realComponent)
                : TypeDescriptor.GetProperties(realComponent, new Attribute[] { BrowsableAttribute.Yes });
            // ToArray builds each proxy once, so repeated enumeration does not create new
            // descriptors.
            return properties.Cast<PropertyDescriptor>().Select(x => Create(attributes, x, getRealComponent)).ToArray();
        }

        readonly PropertyDescriptor property;
        readonly Func<object, object> getRealComponent;
        readonly IXRPropertyConverter converter;
        XRProxyPropertyDescriptor(PropertyDescriptor property, Attribute[] attributes, Func<object, object> getRealComponent, IXRPropertyConverter converter)
            : base(property, attributes) {
            this.property = property;
            this.getRealComponent = getRealComponent;
            this.converter = converter;
        }
        public PropertyDescriptor RealProperty { get { return property; } }
        /// <summary>
        /// Reporting object lets the descriptor be used for any owner component type.
        /// </summary>
        public override Type ComponentType { get { return typeof(object); } }
        public override bool IsReadOnly { get { return property.IsReadOnly; } }
        public override Type PropertyType { get { return converter != null ? converter.VirtualPropertyType : property.PropertyType; } }
        public override bool CanResetValue(object component) { return property.CanResetValue(getRealComponent(component)); }
        public override object GetValue(object component) {
            object value = property.GetValue(getRealComponent(component));
            return converter != null ? converter.Convert(value, component) : value;
        }
        public override void SetValue(object component, object value) {
            // The value is converted back before it is stored, and listeners are notified only
            // after the set succeeds. If the real SetValue throws, no ValueChanged is raised.
            property.SetValue(getRealComponent(component), converter != null ? converter.ConvertBack(value, component) : value);
            OnValueChanged(component, EventArgs.Empty);
        }
        public override void ResetValue(object component) { property.ResetValue(getRealComponent(component)); }
        public override bool ShouldSerializeValue(object component) { return property.ShouldSerializeValue(getRealComponent(component)); }
    }
}
