/*
 * Wraps a property descriptor so that reads pass the stored value through a converter, and writes
 * pass the incoming value back through it before storing. Create builds such a wrapper around the
 * WPF dependency property descriptor, looked up against the property's own owner type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.ComponentModel;
	using System.Windows;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	public class ConvertablePropertyDescriptor : PropertyDescriptorWrapper {
		public static ConvertablePropertyDescriptor Create(DependencyProperty dependencyProperty, IXRPropertyConverter converter) {
			Guard.ArgumentNotNull(dependencyProperty, "dependencyProperty");
			var descriptor = DependencyPropertyDescriptor.FromProperty(dependencyProperty, dependencyProperty.OwnerType);
			return new ConvertablePropertyDescriptor(descriptor, converter);
		}
		readonly IXRPropertyConverter converter;
		public ConvertablePropertyDescriptor(PropertyDescriptor baseDescriptor, IXRPropertyConverter converter) : base(baseDescriptor, false) {
			// The converter is required because both GetValue and SetValue call it without a null
			// check.
			Guard.ArgumentNotNull(converter, "converter");
			this.converter = converter;
		}
		public override object GetValue(object component) {
			object value = base.GetValue(component);
			// The component is passed along so the converter can base the conversion on the object
			// being read.
			object convertedValue = converter.Convert(value, component);
			return convertedValue;
		}
		public override void SetValue(object component, object value) {
			// The conversion runs before the base store, so through this descriptor the underlying
			// property only receives converted values.
			object convertedValue = converter.ConvertBack(value, component);
			base.SetValue(component, convertedValue);
		}
	}
}
