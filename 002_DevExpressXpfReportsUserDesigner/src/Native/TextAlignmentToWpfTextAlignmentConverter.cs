/*
 * One-way converter that turns an XtraPrinting TextAlignment, or its display name as a string,
 * into a WPF TextAlignment through DrawingConverter. It serves as its own markup extension. Values
 * that match no TextAlignment pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToWpfTextAlignmentConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			TextAlignment? textAlignmentValue = null;
			string stringValue = value as string;
			// Strings go through the display-name lookup. Null, empty strings and non-string
			// values are tried as a boxed TextAlignment.
			if (!string.IsNullOrEmpty(stringValue))
				textAlignmentValue = DisplayTypeNameHelper.GetEnumValueFromDisplayName(typeof(TextAlignment), stringValue) as TextAlignment?;
			else
				textAlignmentValue = value as TextAlignment?;
			if (textAlignmentValue == null)
				return value;
			return DrawingConverter.GetWpfTextAlignment((TextAlignment)textAlignmentValue);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
