/*
 * One-way converter that turns an XtraPrinting TextAlignment, or its display name as a string,
 * into the vertical alignment DrawingConverter derives from it. It serves as its own markup
 * extension. Input that resolves to no TextAlignment is returned unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToVerticalAlignmentConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			TextAlignment? textAlignmentValue = null;
			string stringValue = value as string;
			// A non-empty string is looked up by display name. Anything else, including an empty
			// string, is tried as a boxed TextAlignment.
			if (!string.IsNullOrEmpty(stringValue))
				textAlignmentValue = DisplayTypeNameHelper.GetEnumValueFromDisplayName(typeof(TextAlignment), stringValue) as TextAlignment?;
			else
				textAlignmentValue = value as TextAlignment?;
			if (textAlignmentValue == null)
				return value;
			return DrawingConverter.GetVerticalAlignment((TextAlignment)textAlignmentValue);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
