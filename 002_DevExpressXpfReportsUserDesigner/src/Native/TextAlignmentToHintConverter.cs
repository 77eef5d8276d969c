/*
 * Turns a TextAlignment or a VerticalAlignment into a localized hint from ReportDesignerLocalizer
 * for one-way bindings. Any other input type gives null, and ConvertBack always throws. It follows
 * the same checks as the caption converter but is not itself a markup extension, so the companion
 * extension class below creates a new converter for each XAML use.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToHintConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			TextAlignment? align = value as TextAlignment?;
			if(align.HasValue) {
				return ConvertHorizontalAlignment(align.Value);
			}
			VerticalAlignment? vert = value as VerticalAlignment?;
			if (vert.HasValue) {
				return ConvertVerticalAlignment(vert.Value);
			}
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// VerticalAlignment.Stretch has no hint and returns null.
		/// </summary>
		private object ConvertVerticalAlignment(VerticalAlignment alignment) {
			switch(alignment) {
				case VerticalAlignment.Top:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Top_Hint);
				case VerticalAlignment.Center:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Center_Hint);
				case VerticalAlignment.Bottom:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Bottom_Hint);
				default:
					return null;
			}
		}
		/// <summary>
		/// An undefined TextAlignment value, such as one cast from an integer, reaches the throw
		/// below rather than returning null.
		/// </summary>
		private object ConvertHorizontalAlignment(TextAlignment alignment) {
			switch(alignment) {
				case TextAlignment.Left:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Left_Hint);
				case TextAlignment.Right:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Right_Hint);
				case TextAlignment.Center:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Center_Hint);
				case TextAlignment.Justify:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Justify_Hint);
			}
			throw new InvalidOperationException();
		}
	}
	/// <summary>
	/// Lets XAML write the hint converter inline, and ProvideValue builds a new converter for each
	/// use.
	/// </summary>
	public class TextAlignmentToHintConverterExtension : MarkupExtension<TextAlignmentToHintConverter> {
	}
}
