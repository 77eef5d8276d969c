/*
 * Passes System.Drawing.Image values through unchanged, with Image as both the real and the
 * virtual type. Returning false from GetPropertiesSupported stops the grid from expanding an image
 * into sub-properties, and the interface members are explicit, so they are reachable only through
 * IXRPropertyConverter.
 */
using System;
using System.Text;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.ComponentModel;
using DevExpress.XtraPrinting.Drawing;
using System.Drawing;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRImagePropertyConverter : TypeConverter, IXRPropertyConverter {
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return false;
		}
		Type IXRPropertyConverter.VirtualPropertyType {
			get { return typeof(Image); }
		}
		Type IXRPropertyConverter.PropertyType {
			get { return typeof(Image); }
		}
		object IXRPropertyConverter.Convert(object value, object owner) {
			return value;
		}
		object IXRPropertyConverter.ConvertBack(object value, object owner) {
			return value;
		}
	}
}
