/*
 * Turns a report band kind into the visibility of a ruler presenter, hiding it only for the top
 * and bottom margin bands, and serves itself as a XAML markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BandKindToRulerPresenterVisibilityConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The value must be a boxed BandKind: null or any other type throws on this unboxing
			// cast.
			var bandKind = (BandKind)value;
			// Hidden, unlike Collapsed, still reserves the presenter's layout space for margin
			// bands.
			return bandKind != BandKind.TopMargin && bandKind != BandKind.BottomMargin
				? Visibility.Visible : Visibility.Hidden;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Returns itself, so each XAML use gets this instance as its converter.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
