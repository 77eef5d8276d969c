/*
 * Converts a Series to a WPF image source made from the large icon for its view type, taken from
 * the chart resources. Non-Series values and null give null. The markup extension returns a new
 * converter for each use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm.Native;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;

	public class SeriesToIconConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return (value as Series).With(
				x => WinImageHelper.GetImageSource(ImageResourcesUtils.GetImageFromResources(x.View, SeriesViewImageType.Large))
			);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}

	public class SeriesToIconConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new SeriesToIconConverter();
		}
	}
}
