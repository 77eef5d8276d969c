/*
 * Maps a pivot grid area to the name of the ribbon item that adds a field to that area, for
 * one-way use in XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PivotAreaToBarItemNameConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The value must be a boxed PivotArea. Each of the four handled areas maps to one
			// name, and any other area throws ArgumentException.
			PivotArea area = (PivotArea)value;
			if(area == PivotArea.ColumnArea)
				return "DevExpress_Xpf_Reports_Ribbon_bPivotGridAddColumnField";
			else if(area == PivotArea.DataArea)
				return "DevExpress_Xpf_Reports_Ribbon_bPivotGridAddDataField";
			else if(area == PivotArea.RowArea)
				return "DevExpress_Xpf_Reports_Ribbon_bPivotGridAddRowField";
			else if(area == PivotArea.FilterArea)
				return "DevExpress_Xpf_Reports_Ribbon_bPivotGridAddFilterField";
			throw new ArgumentException("value");
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
