/*
 * Multi-value converter that shows a grid only when the selected summary function of a series is a
 * custom one. Given a series and the selected function's display name, it looks up the summary
 * functions known to the chart. A name matching none of them gives Visible and a match gives
 * Collapsed. A null or unset input also gives Collapsed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SummaryFunctionsToGridVisibilityConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Visibility.Collapsed;
			var series = (SeriesBase)values[0];
			string selectedSummaryFunction = (string)values[1];
			var summaryFunctions = CommonUtils.GetSummaryFunctions(((IOwnedElement)series).ChartContainer.Chart);
			var isCustomSummaryFunction = summaryFunctions.FirstOrDefault(x => x.DisplayName == selectedSummaryFunction) == null;
			return isCustomSummaryFunction ? Visibility.Visible : Visibility.Collapsed;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
