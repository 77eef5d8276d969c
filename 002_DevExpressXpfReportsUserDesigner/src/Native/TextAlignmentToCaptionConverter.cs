/*
 * Turns a TextAlignment or a VerticalAlignment into a localized caption from ReportLocalizer for
 * one-way bindings, and ConvertBack always throws. Any other input type yields null. ProvideValue
 * returns the instance itself, so XAML can use the class directly as a converter without a
 * separate extension class.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using DevExpress.XtraReports.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToCaptionConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The as-casts to nullable types test the boxed value's runtime type, and
			// TextAlignment is tried before VerticalAlignment.
			TextAlignment? align = value as TextAlignment?;
			if (align.HasValue) {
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
		/// Stretch has no caption and falls through to null.
		/// </summary>
		private object ConvertVerticalAlignment(VerticalAlignment alignment) {
			switch (alignment) {
				case VerticalAlignment.Top:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Top);
				case VerticalAlignment.Center:
					return ReportLocalizer.GetString(ReportStringId.UD_TextVerticalAlignment_Center);
				case VerticalAlignment.Bottom:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Bottom);
				default:
					return null;
			}
		}
		/// <summary>
		/// A value outside the four named members reaches the throw below instead of returning
		/// null, unlike the vertical case.
		/// </summary>
		private object ConvertHorizontalAlignment(TextAlignment alignment) {
			switch (alignment) {
				case TextAlignment.Left:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Left);
				case TextAlignment.Right:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Right);
				case TextAlignment.Center:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Center);
				case TextAlignment.Justify:
					return ReportLocalizer.GetString(ReportStringId.XB_TextAligment_Justify);
			}
			throw new InvalidOperationException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
