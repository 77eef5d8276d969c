/*
 * Holds two XAML converters for the query and field trees. QueriesTreeToListConverter flattens a
 * forest of queries by walking into each query's checked relations, and
 * DataMemberEqualsToBooleanConverter tells whether two bound field models are equal. Both return
 * themselves as markup extensions, and both throw on ConvertBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class QueriesTreeToListConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Distinct keeps one entry for a query that is reached through more than one relation;
			// a non-query-collection input gives null.
			return (value as IEnumerable<MasterDetailQueryInfo>)
				.With(x => x.Flatten(q => q.Relations.Where(r => r.Checked)).Distinct().ToArray());
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}

	public class DataMemberEqualsToBooleanConverter : MarkupExtension, IMultiValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}

		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// An unset or null binding value, or a value count other than two, gives false without
			// comparing.
			if(values.Any(x => x == DependencyProperty.UnsetValue || x == null) || values.Length != 2)
				return false;

			var x1 = values[0] as XtraReports.Wizards.Presenters.MasterDetailFieldModel;
			var x2 = values[1] as XtraReports.Wizards.Presenters.MasterDetailFieldModel;

			// Values that are not MasterDetailFieldModel both cast to null and then compare as
			// equal.
			return x1 == x2;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
