/*
 * Customizes the DevExpress report wizard so new reports use the application's fixed SQL
 * connection. CustomizeReportWizard forces a standard report, opens a SqlDataSource from
 * ReportService's connection parameters, narrows the SQL wizard options and starts on query
 * configuration. TryCreateReport then builds an XtraReport with ReportService's parameters and
 * data source and copies the wizard's chosen queries into it. Exceptions in both are logged
 * through LogErrors rather than rethrown.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Services
{
    using IxsaRen.ReportIntegration.DxReporting.Errors;
    using DevExpress.DataAccess.ConnectionParameters;
    using DevExpress.DataAccess.Sql;
    using DevExpress.DataAccess.Wizard;
    using DevExpress.DataAccess.Wizard.Model;
    using DevExpress.DataAccess.Wizard.Presenters;
    using DevExpress.Utils.IoC;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Wizards;
    using System;


    public class ReportWizard : IWizardCustomizationService, IDataSourceWizardCustomizationService
    {
        public void CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container)
        {
            try
            {
                ((ReportModel)customization.Model).ReportType = DevExpress.XtraReports.Wizards.ReportType.Standard;

                var ss = new SqlDataSource(ReportService.GetConnParams());
                // Opening here means an unreachable database throws into the catch below, so the
                // report type is already set but the rest of the customization is not applied.
                ss.Connection.Open();
                customization.Model.DataConnection = ss.Connection;
                customization.Model.DataConnection.Name = ReportService.REPORT_CONNECTION_NAME;
                customization.Model.DataConnection.CreateConnectionString(true);
                customization.Model.RealDataSource = ss;

                // Adds these flags to the options already registered in the container and
                // registers the combined value back, so the wizard pages resolve the narrowed
                // options.
                var opts = container.Resolve<SqlWizardOptions>() | SqlWizardOptions.QueryBuilderLight | SqlWizardOptions.DisableNewConnections | (SqlWizardOptions)64;
                container.RegisterInstance(opts);

                // Since the connection is already fixed, the wizard opens directly on query
                // configuration.
                customization.StartPage = typeof(
                    MultiQueryConfigurePage<
                        XtraReportModel
                    >
                );
            }
            catch (Exception e)
            {
                LogErrors.LogException(e);
            }
        }


        // The data source wizard keeps its defaults: the fixed connection is set up in CustomizeReportWizard.
        public void CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container)
        {
        }

        /// <summary>
        /// Succeeds only when a component was created and the model is an IEFDataSourceModel with a
        /// data member; any other model returns false even if dataSource was set.
        /// </summary>
        public bool TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember)
        {
            var creator = new DataComponentCreator();
            dataSource = creator.CreateDataComponent(model);
            // The data member is null if the model is not an IEFDataSourceModel.
            dataMember = (model as IEFDataSourceModel)?.DataMember;

            if (dataSource != null && dataMember != null)
                return true;

            return false;
        }

        public bool TryCreateReport(XtraReportModel model, out XtraReport report)
        {
            report = null;

            try
            {
                // Uses ReportService's SQL data source, not the one placed in the wizard model,
                // and adds only the queries chosen in the wizard.
                report = ReportService.AddParameters(new XtraReport());
                report.DataSource = ReportService.GetSqlDataSource();

                // If the data source is null or not a SqlDataSource, the cast yields null, this
                // throws, and the method returns false.
                foreach (CheckItem<SqlQuery> item in model.Queries)
                {
                    var q = (SqlQuery)item;
                    (report.DataSource as SqlDataSource).Queries.Add(q);
                }

                if (report.DataSource != null)
                {
                    if ((report.DataSource as SqlDataSource).Queries.Count > 0)
                    {
                        // The first query becomes the data member, e.g. queries A then B bind the
                        // report to A; with no queries the data member stays unset.
                        report.DataMember = (report.DataSource as SqlDataSource).Queries[0].Name;
                    }

                    (report.DataSource as SqlDataSource).RebuildResultSchema();
                }
                else
                {
                    // Reached only with no data source, which requires an empty query list, since
                    // the loop above would otherwise have thrown.
                    report.DataMember = string.Empty;
                }

                return true;
            }
            catch (Exception e)
            {
                // report keeps whatever was assigned before the exception; only the false result
                // signals the failure.
                LogErrors.LogException(e);
                return false;
            }
        }
    }
}
