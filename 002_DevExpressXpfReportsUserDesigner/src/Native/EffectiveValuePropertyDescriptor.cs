/*
 * Builds property descriptors whose GetValue returns a computed effective value instead of the
 * stored one, for properties shown on report diagram items. One factory wraps a property named by
 * an expression, then puts the result behind XRProxyPropertyDescriptor for XRControlDiagramItem
 * with a selector to its XRObject. The other wraps a dependency property and casts each item's
 * XRObject to T before calling the supplied getter and reset action. Either way, a given name and
 * extra attributes replace those of the wrapped descriptor.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class EffectiveValuePropertyDescriptor<T> {
		public static PropertyDescriptor Create<TProperty>(Expression<Func<T, TProperty>> property, Func<T, TProperty> getEffectiveValue) {
			var internalProperty = XRProxyPropertyDescriptor.Create<XRControlDiagramItem>(null, new EffectiveValuePropertyDescriptorCore<T, TProperty>(property.GetProperty(), getEffectiveValue), x => x.XRObject);
			return internalProperty;
		}
		public static PropertyDescriptor Create<TProperty>(DependencyPropertyDescriptor property, PropertyDescriptor originalProperty, Func<T, TProperty> getEffectiveValue, Action<T> resetValue, string name = null, Attribute[] additionalAttributes = null) {
			// Both delegates cast XRObject to T, so an item whose XR object is not a T throws
			// InvalidCastException on read or reset.
			var internalProperty = new EffectiveValueDependencyPropertyDescriptorCore<IXRDiagramItem, TProperty>(property, originalProperty, item => getEffectiveValue((T)item.XRObject), item => resetValue((T)item.XRObject), name, additionalAttributes);
			return internalProperty;
		}
		class EffectiveValuePropertyDescriptorCore<TOwner, TProperty> : PropertyDescriptorWrapper {
			readonly string name;
			readonly Attribute[] additionalAttributes;
			readonly Func<TOwner, TProperty> getEffectiveValue;
			public EffectiveValuePropertyDescriptorCore(PropertyDescriptor property, Func<TOwner, TProperty> getEffectiveValue, string name = null, Attribute[] additionalAttributes = null) : base(property, false) {
				this.name = name;
				this.getEffectiveValue = getEffectiveValue;
				this.additionalAttributes = additionalAttributes;
			}
			public override string Name {
				get {
					return name ?? base.Name;
				}
			}
			public override AttributeCollection Attributes {
				get {
					if(additionalAttributes != null)
						return AttributeCollection.FromExisting(base.Attributes, additionalAttributes);
					return base.Attributes;
				}
			}
			public override bool Equals(object obj) {
				EffectiveValuePropertyDescriptorCore<TOwner, TProperty> other = obj as EffectiveValuePropertyDescriptorCore<TOwner, TProperty>;
				// Two wrappers are equal only if the base comparison holds and their names match
				// ordinally, so descriptors over one property with different name overrides stay
				// distinct; GetHashCode mixes in Name to stay consistent with this.
				return other != null && base.Equals(obj) && string.Equals(Name, other.Name, StringComparison.Ordinal);
			}
			public override int GetHashCode() {
				return base.GetHashCode() ^ Name.GetHashCode();
			}
			public override object GetValue(object component) {
				return getEffectiveValue((TOwner)component);
			}
		}
		class EffectiveValueDependencyPropertyDescriptorCore<TOwner, TProperty> : EffectiveValuePropertyDescriptorCore<TOwner, TProperty>
			where TOwner : IXRDiagramItem {
			readonly Action<TOwner> resetValue;
			readonly PropertyDescriptor originalProperty;
			public EffectiveValueDependencyPropertyDescriptorCore(DependencyPropertyDescriptor property, PropertyDescriptor originalProperty, Func<TOwner, TProperty> getEffectiveValue, Action<TOwner> resetValue, string name, Attribute[] additionalAttributes)
				: base(property, getEffectiveValue, name, additionalAttributes) {
				this.originalProperty = originalProperty;
				this.resetValue = resetValue;
			}
			/// <summary>
			/// Resets, reads the effective value that results, writes it through the wrapped
			/// descriptor, then resets again so the XR object ends in its reset state after the
			/// write.
			/// </summary>
			public override void ResetValue(object component) {
				this.resetValue((TOwner)component);
				base.SetValue((TOwner)component, base.GetValue(component));
				this.resetValue((TOwner)component);
			}
			public override bool ShouldSerializeValue(object component) {
				// Serialization is decided by the original property on the XR object, not by the
				// diagram item this descriptor is attached to.
				return this.originalProperty.ShouldSerializeValue(((TOwner)component).XRObject);
			}
		}
	}
}
