/*
 * Wraps a property descriptor so that it reports a caller-chosen name, while the base descriptor,
 * attributes and attribute-source details pass through to PropertyDescriptorWrapper.
 */
using System;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	// Provides possibility to inject custom property name to PropertyDescriptorWrapper
	class InjectPropertyDescriptorWrapper : PropertyDescriptorWrapper {
		readonly string name;
		/// <summary>
		/// Only Name is overridden; every other member comes from the base wrapper.
		/// </summary>
		public override string Name { get { return name; } }

		public InjectPropertyDescriptorWrapper(System.ComponentModel.PropertyDescriptor baseDescriptor, string name, Attribute[] attributes, Type attributesComponentType, string attributesPropertyName, Type attributesPropertyType) : base(baseDescriptor, attributes, attributesComponentType, attributesPropertyName, attributesPropertyType) {
			this.name = name;
		}
	}
}
