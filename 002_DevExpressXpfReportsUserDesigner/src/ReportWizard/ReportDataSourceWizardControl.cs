/*
 * Wizard control for picking a report data source. When no settings are supplied, it builds its
 * own defaults. It then assembles the client with the available data source types and the SQL and
 * EF wizard options.
 */
using System.Collections.Generic;
using DevExpress.DataAccess.Native.Json;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public class ReportDataSourceWizardControl : DataSourceWizardControl {
		protected override IDataSourceModel CreateDefaultWizardModel() {
			return new DevExpress.DataAccess.Wizard.Model.DataSourceModel();
		}
		protected override DataSourceWizardUIClient<IDataSourceModel> CreateDefaultClient() {
			DataSourceWizardSettings dataSourceWizardSettings = this.DataSourceWizardSettings;
			// Caller-supplied settings are used unchanged; these defaults apply only when none are
			// set.
			if(dataSourceWizardSettings == null) {
				dataSourceWizardSettings = new DataSourceWizardSettings();
				// Defaults disable custom SQL, the query builder diagram view and the light query
				// builder, and enable the multi-query wizard and legacy master-detail editor.
				dataSourceWizardSettings.SqlWizardSettings.EnableCustomSql = false;
				dataSourceWizardSettings.SqlWizardSettings.MultiQueryWizard = true;
				dataSourceWizardSettings.SqlWizardSettings.LegacyMasterDetailEditor = true;
				dataSourceWizardSettings.SqlWizardSettings.QueryBuilderDiagramView = false;
				dataSourceWizardSettings.SqlWizardSettings.QueryBuilderLight = false;
			}
			// Falls back to FakeParameterService when the base control has no parameter service.
			var parameterService = base.ParameterService ?? (DevExpress.DataAccess.Wizard.Services.IParameterService)new FakeParameterService();
			var solutionTypesProvider = DataSourceWizardClientHelper.GetSolutionTypesProvider();
			var dataSources = DataSourceTypes.All;
			// JSON is offered only if its loader dependency can be loaded; otherwise the type is
			// dropped from the list.
			if(dataSources.Contains(DataSourceType.Json) && !JsonLoaderHelper.TryLoadDependency(false)) {
				dataSources.Remove(DataSourceType.Json);
			}
			// XPObject is always added on top of the standard types.
			dataSources.Add(DataSourceType.XPObject);
			// Options combine the SQL settings with EditLayout, so layout editing stays enabled
			// whatever the settings say.
			return new ReportDataSourceWizardClient<IDataSourceModel>(new ConnectionStorageService(), parameterService, solutionTypesProvider, new DevExpress.DataAccess.Native.RuntimeConnectionStringsProvider(), null, null, null, OperationMode.Both, dataSourceWizardSettings, null, new DevExpress.DataAccess.Excel.ExcelSchemaProvider(), dataSources, new CustomQueryValidator(), null) { Options = (dataSourceWizardSettings.SqlWizardSettings.ToSqlWizardOptions() | DevExpress.DataAccess.Wizard.SqlWizardOptions.EditLayout), EFOptions = dataSourceWizardSettings.EFWizardSettings.ToEFWizardOptions() };
		}
	}
}
