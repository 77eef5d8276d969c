/*
 * Builds the item list for a grid row's column editor from two bound values: the available columns
 * and the row's RowData. When the row holds a ColumnSummaries whose column is missing from the
 * available list, that column is put first, so the row's current choice stays listed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class AvailableColumnsEditSettingsConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// A null or unset value in either slot yields an empty list.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Enumerable.Empty<ColumnInfo>();
			var availableColumns = Guard.ArgumentMatchType<IEnumerable<ColumnInfo>>(values[0], "values[0]");
			var rowData = Guard.ArgumentMatchType<RowData>(values[1], "values[1]");
			var summary = rowData.Row as ColumnSummaries;
			var column = summary.With(x => x.Column);
			// A row that is not ColumnSummaries gives a null column here, so the available list is
			// returned unchanged.
			if(column == null || availableColumns.Contains(column))
				return availableColumns;
			// Example: available [A, B] with row column C gives [C, A, B].
			return column.Yield().Concat(availableColumns).ToArray();
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
