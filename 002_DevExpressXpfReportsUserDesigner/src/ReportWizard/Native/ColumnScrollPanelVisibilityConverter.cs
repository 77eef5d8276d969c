/*
 * Shows the column scroll panel only when its bound collection holds more than one item.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {

	public class ColumnScrollPanelVisibilityConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var collection = value as IEnumerable;
			if(collection == null)
				return Visibility.Hidden;
			return collection.Cast<object>().Count() > 1 ? Visibility.Visible : Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returning itself lets XAML use the converter inline as a markup extension.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
