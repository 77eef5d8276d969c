/*
 * Maps a horizontal TextAlignment or a VerticalAlignment to the name of the matching ribbon
 * alignment item, in one direction only. The Extension class exposes the converter for use in
 * XAML.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToBarItemNameConverterExtension : MarkupExtension<TextAlignmentToBarItemNameConverter> {}
	public class TextAlignmentToBarItemNameConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The nullable 'as' casts tell the two enums apart, since each yields null for any
			// other type. TextAlignment is tried first, and a value that is neither returns null.
			var textAlign = value as TextAlignment?;
			if(textAlign.HasValue)
				return ConvertHorizontalAlignment(textAlign.Value);

			var verticalAlignment = value as VerticalAlignment?;
			if(verticalAlignment.HasValue)
				return ConvertVerticalAlignment(verticalAlignment.Value);

			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}

		object ConvertVerticalAlignment(VerticalAlignment alignment) {
			switch (alignment) {
				case VerticalAlignment.Top:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignTop";
				case VerticalAlignment.Center:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignMiddle";
				case VerticalAlignment.Bottom:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignBottom";
				// Stretch and any other unlisted vertical value give null. Center maps to the
				// Middle item.
				default:
					return null;
			}
		}
		object ConvertHorizontalAlignment(TextAlignment alignment) {
			switch (alignment) {
				case TextAlignment.Left:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignLeft";
				case TextAlignment.Right:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignRight";
				case TextAlignment.Center:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignCenter";
				case TextAlignment.Justify:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignJustify";
				// Unlike the vertical case, an unlisted horizontal value throws.
				default:
					throw new InvalidOperationException();
			}
		}
	}
}
