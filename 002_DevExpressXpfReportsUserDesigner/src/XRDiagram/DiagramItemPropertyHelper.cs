/*
 * Swaps a property descriptor in an editable-property sequence, matched by name, for a wrapper
 * around a new descriptor. The wrapper keeps the old name, component type and property type and
 * merges both attribute sets.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class DiagramItemPropertyHelper {
		/// <summary>
		/// Names are matched ordinally, and SingleOrDefault throws if two entries match. With no
		/// match the sequence comes back unchanged, unless force appends the property.
		/// </summary>
		internal static IEnumerable<PropertyDescriptor> InjectProperty(this IEnumerable<PropertyDescriptor> editableProperties, PropertyDescriptor property, string propertyName = null, bool force = false) {
			string newPropertyName = propertyName ?? property.Name;
			var oldProperty = editableProperties.SingleOrDefault(x => String.Equals(x.Name, newPropertyName, StringComparison.Ordinal));
			if (oldProperty != null) {
				var newPropertyWrapper = new InjectPropertyDescriptorWrapper(property, newPropertyName, oldProperty.Attributes.Cast<Attribute>().Union(property.Attributes.Cast<Attribute>()).ToArray(), oldProperty.ComponentType, oldProperty.Name, oldProperty.PropertyType);
				return editableProperties.Except(oldProperty.Yield()).Concat(newPropertyWrapper.Yield());
			}
			if (force)
				return editableProperties.Concat(property.Yield());
			return editableProperties;
		}
	}
}
