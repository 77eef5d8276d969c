/*
 * Turns a finished wizard model into an XtraReport. Initialize must run first: it wraps the
 * designer's report in a WizardReportProvider, keeps the service entries and records the report's
 * effective data source. CreateReportModel seeds a fresh wizard model with a schema of that
 * source. BuildReport first lets a wizard customization service supply the report; otherwise it
 * clears or reuses the provider's report and picks a data source, either the existing one or one
 * created from the model. It then hands the result to ReportBuilder.
 */
using System.Collections.Generic;
using DevExpress.Data.Browsing;
using DevExpress.DataAccess.Native.Data;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.UI.Wizard.Views;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Builder;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	class ReportCreationController {
		IEnumerable<EntryBase> services;
		/// <summary>
		/// Captured once in Initialize; when non-null it drives both the schema in
		/// CreateReportModel and the data binding in BuildReport, and no new data component is
		/// created.
		/// </summary>
		object effectiveDataSource;

		public IWizardReportProvider ReportProvider { get; private set; }

		public void Initialize(XtraReport originalReport, IEnumerable<EntryBase> services, IReportStorage reportStorage = null) {
			ReportProvider = new WizardReportProvider(originalReport, reportStorage);
			this.services = services;
			effectiveDataSource = originalReport.With(ReportHelper.GetEffectiveDataSource);
		}

		public XtraReport BuildReport(XtraReportModel reportModel, IReportStorage reportStorage = null) {
			XtraReport report = null;
			var wizardCustomizationService = services.GetWizardCustomizationService();
			// A customization service can take over entirely, but its report is used only when it
			// returns true and the report is non-null.
			var tryCreateReport = wizardCustomizationService != null && wizardCustomizationService.TryCreateReport(reportModel, out report);
			if (tryCreateReport && report != null)
				return report;
			report = ReportProvider.NewReport;
			// A report that is not opened and gets a real layout is cleared, but its parameters
			// are first copied into an array and added back, so ClearContent does not lose them.
			// An opened report instead has DestroyComponents called on it. A new report with the
			// Empty type is left as is.
			if (!report.IsOpenedReport() && reportModel.ReportType != ReportType.Empty) {
				var parameters = new Parameter[report.Parameters.Count];
				report.Parameters.CopyTo(parameters, 0);
				report.ClearContent();
				parameters.ForEach(report.Parameters.Add);
			} else if (report.IsOpenedReport())
				report.DestroyComponents();
			object dataSource = null;
			string dataMember = null;
			// An Empty report gets no data source, so ReportBuilder still runs but skips all data
			// binding.
			if (reportModel.ReportType != ReportType.Empty) {
				if (effectiveDataSource != null) {
					dataSource = effectiveDataSource;
					dataMember = ReportProvider.OriginalReport.DataMember;
				} else
					CreateDataSource(reportModel, out dataSource, out dataMember);
			}
			// When neither path produced a data member, the model's RealDataMember is used
			// instead.
			new ReportBuilder(dataSource, dataMember ?? reportModel.RealDataMember).Build(report, reportModel);
			return report;
		}

		public XtraReportModel CreateReportModel() {
			var wizardModel = new XtraReportModel();
			if(effectiveDataSource != null) {
				wizardModel.DataSchema = CreateDataSchema(effectiveDataSource, ReportProvider.OriginalReport.DataMember);
			}
			return wizardModel;
		}

		/// <summary>
		/// Tries three steps in order: the customization service, then saving the connection and
		/// creating a data component, with a fallback to XRDataComponentCreator when no creator
		/// service is registered.
		/// </summary>
		void CreateDataSource(IDataSourceModel dataSourceModel, out object dataSource, out string dataMember) {
			dataSource = null;
			dataMember = null;
			var wizardCustomizationService = services.With(x => x.GetWizardCustomizationService());
			var tryCreateDataSource = wizardCustomizationService != null && wizardCustomizationService.TryCreateDataSource(dataSourceModel, out dataSource, out dataMember);
			if(tryCreateDataSource) return;
			var connectionStorageService = services.With(x => x.GetInstance<IConnectionStorageService>());
			// The model must be an IDataComponentModelWithConnection here; its connection is saved
			// only when a connection storage service is registered.
			connectionStorageService.Do(x => DataComponentCreator.SaveConnectionIfShould((IDataComponentModelWithConnection) dataSourceModel, x));
			var dataComponentCreator = services.With(x => x.GetDataComponentCreator()) ?? new DevExpress.XtraReports.Wizards.XRDataComponentCreator();
			var dataComponent = dataComponentCreator.CreateDataComponent(dataSourceModel);
			// Gives the new component the default base name for its type, so the designer shows a
			// standard name.
			dataComponent.Do(x => x.Name = XRNameCreationService.GetDefaultBaseName(x.GetType()));
			dataSource = dataComponent;
			dataMember = dataComponent.With(x => x.DataMember);
		}

		/// <summary>
		/// Builds a schema-only DataView: no rows, just the column descriptors the data context
		/// reports for the source and data member.
		/// </summary>
		static object CreateDataSchema(object dataSource, string dataMember) {
			if(dataSource == null)
				return null;
			using(var dataContext = new XRDataContext(null, true)) {
				// A list source that contains a collection of lists, such as a DataSet, with an
				// empty data member has no single list to describe, so no columns are added.
				var useDataMember = !(dataSource is System.ComponentModel.IListSource && ((System.ComponentModel.IListSource)dataSource).ContainsListCollection && string.IsNullOrEmpty(dataMember));
				var displayedProperties = useDataMember ? new DataContextUtils(dataContext).GetDisplayedProperties(dataSource, dataMember, null) : null;
				// An empty row array is enough, since the wizard reads only the column
				// descriptors.
				var dataView = new DataView(new SelectStatementResultRow[0]);
				if (displayedProperties != null) {
					foreach (var descriptor in displayedProperties) {
						dataView.ColumnDescriptors.Add(descriptor);
					}
				}
				return dataView;
			}
		}
	}
}
