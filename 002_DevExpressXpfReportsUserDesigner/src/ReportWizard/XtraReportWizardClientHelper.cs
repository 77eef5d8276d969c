/*
 * Assembles the report wizard client for the WPF designer. It turns the SQL and Entity Framework
 * settings into option flags and creates the connection string, connection storage and custom
 * query validation services. It then builds the set of offered data source types and passes all of
 * these, with the caller's parameter service, into a new XtraReportWizardClient.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	using DevExpress.DataAccess.Native;
	using DevExpress.DataAccess.Native.Json;
	using DevExpress.DataAccess.Sql;
	using DevExpress.DataAccess.UI.Wizard;
	using DevExpress.DataAccess.Wizard;
	using DevExpress.DataAccess.Wizard.Model;
	using DevExpress.DataAccess.Wizard.Native;
	using DevExpress.DataAccess.Wizard.Services;
	using DevExpress.XtraReports.Wizards;
	using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;

	class XtraReportWizardClientHelper {
		public static XtraReportWizardClient<TModel> CreateClient<TModel>(DataSourceWizardSettings dataSourceWizardSettings,
			IParameterService parameterService)
			where TModel : XtraReportModel {
			var providePresenterSolutionType = DataSourceWizardClientHelper.GetSolutionTypesProvider();
			// The custom query input table is hidden whatever the settings say.
			SqlWizardOptions sqlWizardOptions = dataSourceWizardSettings.SqlWizardSettings.ToSqlWizardOptions() | SqlWizardOptions.HideCustomQueryInputTable;
			EFWizardOptions efWizardOptions = dataSourceWizardSettings.EFWizardSettings.ToEFWizardOptions();
			RuntimeConnectionStringsProvider provider = new RuntimeConnectionStringsProvider();
			ConnectionStorageService connectionStorageService = new ConnectionStorageService();
			ICustomQueryValidator customQueryValidator = new CustomQueryValidator();
			var dataSourceTypes = DataSourceTypes.All;
			// JSON is offered only when its loader dependency can be loaded; otherwise the type is
			// removed.
			if (dataSourceTypes.Contains(DataSourceType.Json) && !JsonLoaderHelper.TryLoadDependency(false))
				dataSourceTypes.Remove(DataSourceType.Json);
			// XPObject and the report-only NoData type are added; the data source type page puts
			// NoData last.
			dataSourceTypes.Add(DataSourceType.XPObject);
			dataSourceTypes.Add(XRDataSourceType.NoData);
			var wizardClient = new XtraReportWizardClient<TModel>(connectionStorageService, parameterService, providePresenterSolutionType, provider, null, null, null, OperationMode.Both, dataSourceWizardSettings, null, new DevExpress.DataAccess.Excel.ExcelSchemaProvider(), dataSourceTypes, new CustomQueryValidator()) {
				Options = sqlWizardOptions,
				EFOptions = efWizardOptions
			};
			// ORing the flag again keeps the custom query input table hidden on top of whatever
			// Options holds after construction.
			wizardClient.Options |= SqlWizardOptions.HideCustomQueryInputTable;
			return wizardClient;
		}
	}
}
