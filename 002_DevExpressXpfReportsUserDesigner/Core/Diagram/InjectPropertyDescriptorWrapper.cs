using System;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// Puts a property in the place of an existing one: it reads and writes through the given
    /// property, but shows the replaced property's name, component type and value type, with the
    /// merged attributes.
    /// </summary>
    public class InjectPropertyDescriptorWrapper : PropertyDescriptor {
        readonly PropertyDescriptor property;
        readonly Type componentType;
        readonly Type propertyType;
        public InjectPropertyDescriptorWrapper(PropertyDescriptor property, string name, Attribute[] attributes, Type componentType, string replacedName, Type propertyType)
            : base(name, attributes) {
            this.property = property;
            this.componentType = componentType;
            this.propertyType = propertyType;
            ReplacedName = replacedName;
        }
        public string ReplacedName { get; private set; }
        public override Type ComponentType { get { return componentType; } }
        public override bool IsReadOnly { get { return property.IsReadOnly; } }
        public override Type PropertyType { get { return propertyType; } }
        public override bool CanResetValue(object component) { return property.CanResetValue(component); }
        public override object GetValue(object component) { return property.GetValue(component); }
        public override void ResetValue(object component) { property.ResetValue(component); }
        public override void SetValue(object component, object value) { property.SetValue(component, value); }
        public override bool ShouldSerializeValue(object component) { return property.ShouldSerializeValue(component); }
    }
}
