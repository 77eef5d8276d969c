/*
 * Base for converters that take one property from the first dragged report explorer item, where
 * each subclass chooses the property.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public abstract class DraggedItemToComponentPropertyConverterBase : MarkupExtension, IValueConverter {
		protected abstract object GetComponentProperty(ReportExplorer.IReportExplorerItem item);
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var data = value as object[];
			// Returns null for a non-array value, an empty array, or a first element that is not a
			// report explorer item.
			if(data == null || data.Length == 0) return null;
			var item = data[0] as ReportExplorer.IReportExplorerItem;
			if(item != null)
				return GetComponentProperty(item);
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Returns itself, so the converter can be written inline in XAML.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
