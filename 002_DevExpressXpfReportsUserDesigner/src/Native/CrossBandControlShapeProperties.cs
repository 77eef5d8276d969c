/*
 * Rewrites property descriptor lists so that a named property is replaced by a wrapper that keeps
 * its visible metadata but is built on another descriptor. Both extensions find the property by
 * exact, case-sensitive name. They return the input unchanged when that name is absent, and append
 * the replacement at the end of the sequence.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CrossBandControlBandLocationProperty : PropertyDescriptorWrapper {
		readonly TypeConverter converter;
		/// <summary>
		/// Gives the base the source property's attributes, component type, name and type, and
		/// keeps its converter, while baseDescriptor is passed through as the wrapped descriptor.
		/// </summary>
		public CrossBandControlBandLocationProperty(PropertyDescriptor baseDescriptor, PropertyDescriptor sourceProperty) 
			: base(baseDescriptor, sourceProperty.Attributes.Cast<Attribute>().ToArray(), sourceProperty.ComponentType, sourceProperty.Name, sourceProperty.PropertyType) {
			converter = sourceProperty.Converter;
		}
		public override TypeConverter Converter { get { return converter; } }
	}
	static class CrossBandControlBandLocationPropertyExtensions {
		internal static IEnumerable<PropertyDescriptor> InjectBandLocationProperty(this IEnumerable<PropertyDescriptor> originalProperties, PropertyDescriptor bandLocationProperty, string propertyName) {
			var property = originalProperties.FirstOrDefault(x => string.Equals(x.Name, propertyName, StringComparison.Ordinal));
			if(property == null) return originalProperties;
			var result = new CrossBandControlBandLocationProperty(bandLocationProperty, property);
			// Except returns a distinct set, so duplicate entries are also dropped, not only the
			// replaced property.
			return originalProperties.Except(property.Yield()).Concat(result.Yield());
		}
		internal static IEnumerable<PropertyDescriptor> InjectEndPointProperty(this IEnumerable<PropertyDescriptor> originalProperties, PropertyDescriptor property, string propertyName) {
			var metadataProperty = originalProperties.FirstOrDefault(x => string.Equals(x.Name, propertyName, StringComparison.Ordinal));
			if(metadataProperty == null) return originalProperties;
			// Attributes from both descriptors are merged with Union, and then a
			// CustomActionAttribute for ChangeCrossBandEndPointAction is added.
			var attributes = metadataProperty.Attributes.Cast<Attribute>().Union(property.Attributes.Cast<Attribute>()).ToArray();
			var combinedAttribyutes = attributes.Union(new CustomActionAttribute(typeof(ChangeCrossBandEndPointAction)).YieldToArray()).ToArray();
			var result = new InjectPropertyDescriptorWrapper(property, propertyName, combinedAttribyutes, metadataProperty.ComponentType, metadataProperty.Name, metadataProperty.PropertyType);
			return originalProperties.Except(metadataProperty.Yield()).Concat(result.Yield());
		}
	}
}
