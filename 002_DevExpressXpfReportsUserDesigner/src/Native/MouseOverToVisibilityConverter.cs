/*
 * Shows an element only while the mouse is over it or over its handle and its diagram item is not
 * selected. Bindings must supply those two bools and then the DiagramItem, in that order.
 */
using DevExpress.Xpf.Diagram;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class MouseOverToVisibilityConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A missing or unset binding value gives Hidden instead of a cast error.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Visibility.Hidden;
			var isMouseOverElement = (bool)values[0];
			var isMouseOverHandle = (bool)values[1];
			var diagramItem = (DiagramItem)values[2];
			return !diagramItem.IsSelected && (isMouseOverElement || isMouseOverHandle) ? Visibility.Visible : Visibility.Hidden;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
