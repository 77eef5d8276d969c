/*
 * Reduces a System.Drawing FontStyle to its italic and bold bits for list items, and parses a
 * style name back into a FontStyle.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class FontStyleToListBoxItemStyleConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(value != null) {
				FontStyle fontStyle = (FontStyle)value;
				// Underline and strikeout are dropped: Bold|Underline returns Bold, and
				// Italic|Bold|Strikeout returns Italic|Bold.
				if(fontStyle.HasFlag(FontStyle.Italic) && fontStyle.HasFlag(FontStyle.Bold))
					return FontStyle.Italic | FontStyle.Bold;
				else if(fontStyle.HasFlag(FontStyle.Italic))
					return FontStyle.Italic;
				else if(fontStyle.HasFlag(FontStyle.Bold))
					return FontStyle.Bold;
			}
			// A null value, or a style with neither italic nor bold, yields Regular.
			return FontStyle.Regular;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Enum.Parse accepts a name such as "Bold" or a list such as "Bold, Italic"; a null
			// value throws.
			return (FontStyle)Enum.Parse(typeof(FontStyle), value.ToString());
		}
	}
}
