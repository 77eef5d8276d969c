/*
 * Translates between System.Drawing.Color and the WPF System.Windows.Media.Color by copying the A,
 * R, G and B bytes, so ARGB (255, 0, 128, 0) is the same color on both sides.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRColorPropertyConverter : TypeConverter, IXRPropertyConverter {		
		public Type PropertyType {
			get { return typeof(Color); }
		}
		public Type VirtualPropertyType {
			get { return typeof(System.Windows.Media.Color); }
		}
		public object Convert(object value, object owner) {
            Color c = (Color)value;
            return System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
		}
		public object ConvertBack(object value, object owner) {
            // A value that is already a drawing color passes straight through, so ConvertBack
            // accepts a value that was never converted.
            if (value is Color)
                return value;
            var c = (System.Windows.Media.Color)value;
            return Color.FromArgb(c.A, c.R, c.G, c.B);
		}
	}
}
