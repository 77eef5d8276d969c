/*
 * Passes the XtraPrinting ImageSource through unchanged in both directions, with that type as both
 * real and virtual type. GetPropertiesSupported returns false so the grid keeps the value
 * collapsed, and the converter members are callable only through the interface.
 */
using System;
using System.Text;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.ComponentModel;
using DevExpress.XtraPrinting.Drawing;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRImageSourcePropertyConverter : TypeConverter, IXRPropertyConverter {
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return false;
		}
		Type IXRPropertyConverter.VirtualPropertyType {
			get { return typeof(ImageSource); }
		}
		Type IXRPropertyConverter.PropertyType {
			get { return typeof(ImageSource); }
		}
		object IXRPropertyConverter.Convert(object value, object owner) {
			return value;
		}
		object IXRPropertyConverter.ConvertBack(object value, object owner) {
			return value;
		}
	}
}
