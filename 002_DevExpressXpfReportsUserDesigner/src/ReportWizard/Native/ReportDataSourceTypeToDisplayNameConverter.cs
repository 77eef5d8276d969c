/*
 * Adds the report wizard's XRDataSourceType to the data-source display-name converter. Values of
 * other types go to the base converter, NoData maps to its localized name, and any other
 * XRDataSourceType throws InvalidOperationException.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class ReportDataSourceTypeToDisplayNameConverter : DataSourceTypeToDisplayNameConverter {
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			XRDataSourceType dataSourceType = value as XRDataSourceType;
			if(dataSourceType == null)
				return base.Convert(value, targetType, parameter, culture);

			// value is typed as object, so this is a reference comparison with the shared NoData
			// instance.
			if(value == XRDataSourceType.NoData)
				return ReportDesignerStringId.ReportWizard_ChooseDataSourceTypePage_DataSourceNoData_Name.GetString();

			throw new InvalidOperationException("Unsupported data source type. Use your own implementation of the IValueConverter");
		}
	}
}
