/*
 * Two-way converter between an XtraPrinting TextAlignment and a WPF HorizontalAlignment, and it
 * serves as its own markup extension. Convert remembers the last alignment it received.
 * ConvertBack then keeps that alignment's vertical part and swaps in only the new horizontal part.
 * Before any Convert call, the default TextAlignment supplies the vertical part.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToHorizontalAlignmentConverter : MarkupExtension, IValueConverter {
		TextAlignment CurrentValue { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The direct cast throws on null or on any value that is not a TextAlignment.
			TextAlignment textAlignment = (TextAlignment)value;
			CurrentValue = textAlignment;
			return DrawingConverter.GetHorizontalAlignment(textAlignment);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			var horzAlignment = (System.Windows.HorizontalAlignment)value;
			var vertAlignment = DrawingConverter.GetVerticalAlignment(CurrentValue);
			return DrawingConverter.ToXtraPrintingTextAlignment(horzAlignment, vertAlignment);
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
