/*
 * A multi-binding converter that decides whether a structure-tree item's button shows. It expects
 * three booleans in order: selected, expanded and can-contain. The button shows only when the item
 * can contain children and is either selected or expanded. The markup extension lets XAML create
 * the converter inline.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class ChartStructureItemButtonVisibilityConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Any missing or unset binding value hides the button outright, before the casts run.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Visibility.Collapsed;
			bool isSelected = (bool)values[0];
			bool isExpanded = (bool)values[1];
			bool canContain = (bool)values[2];
			// Example: selected=false, expanded=true, canContain=true gives true, and
			// canContain=false gives false whatever the other two are.
			bool isVisible = canContain && (isSelected || isExpanded);
			BooleanToVisibilityConverter converter = new BooleanToVisibilityConverter();
			return converter.Convert(isVisible, targetType, parameter, culture);
		}
		/// <summary>
		/// One-way only.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
	}
	public class ChartStructureItemButtonVisibilityConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChartStructureItemButtonVisibilityConverter();
		}
	}
}
