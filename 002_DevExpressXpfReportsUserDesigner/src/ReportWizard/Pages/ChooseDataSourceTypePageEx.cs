/*
 * Extends the data source type wizard page so that the "no data" choice is placed after the types
 * the base sorting orders, but only when the offered types include it.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	using System.Collections.Generic;
	using DevExpress.DataAccess.Wizard.Services;
	using DevExpress.Xpf.DataAccess.DataSourceWizard;
	using DevExpress.XtraReports.Wizards;

	[DevExpress.Mvvm.DataAnnotations.POCOViewModel]
	public class ChooseDataSourceTypePageEx : ChooseDataSourceTypePage {
		public ChooseDataSourceTypePageEx(DataSourceTypes dataSourceTypes) : base(dataSourceTypes) {
		}

		protected override void SortDataSources(DataSourceTypes dataSourceTypes, List<DevExpress.DataAccess.Wizard.Model.DataSourceType> sortedDataSources) {
			base.SortDataSources(dataSourceTypes, sortedDataSources);
			// The base call fills the list first, so NoData always lands at the end; when the
			// offered set lacks it, nothing is added.
			if(dataSourceTypes.Contains(XRDataSourceType.NoData))
				sortedDataSources.Add(XRDataSourceType.NoData);
		}
	}
}
