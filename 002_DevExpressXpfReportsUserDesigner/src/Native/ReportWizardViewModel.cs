/*
 * View model behind the report wizard window. It holds the report being built, the data-source
 * wizard settings, the services registry and the report storage as change-notifying properties.
 * The first constructor builds settings with custom SQL set from the flag and the multi-query
 * wizard on, then chains to the second. CompletedCommand marks the wizard completed and closes the
 * hosting window, so IsCompleted stays false when the window closes any other way.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.UI.Wizard;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportWizardViewModel : ViewModelBase {
		XtraReport report;
		IEnumerable<EntryBase> servicesRegistry;
		IReportStorage reportStorage;
		DataSourceWizardSettings dataSourceWizardSettings;
		bool isCompleted;
		public ICommand CompletedCommand { get; set; }
		public ReportWizardViewModel(bool enableCustomSql, IEnumerable<EntryBase> servicesRegistry, IReportStorage reportStorage)
			: this(new DataSourceWizardSettings() { SqlWizardSettings = { EnableCustomSql = enableCustomSql, MultiQueryWizard = true } }, servicesRegistry, reportStorage) {
		}
		public ReportWizardViewModel(DataSourceWizardSettings dataSourceWizardSettings, IEnumerable<EntryBase> servicesRegistry, IReportStorage reportStorage) {
			this.servicesRegistry = servicesRegistry;
			this.reportStorage = reportStorage;
			this.dataSourceWizardSettings = dataSourceWizardSettings;
			CompletedCommand = new DelegateCommand(OnCompleted);
		}
		public XtraReport Report {
			get { return report; }
			set { SetProperty(ref report, value, () => Report); }
		}
		public bool IsCompleted {
			get { return isCompleted; }
			set { SetProperty(ref isCompleted, value, () => IsCompleted); }
		}
		public IReportStorage ReportStorage {
			get { return reportStorage; }
			set { SetProperty(ref reportStorage, value, () => ReportStorage); }
		}
		public DataSourceWizardSettings DataSourceWizardSettings {
			get { return dataSourceWizardSettings; }
			protected set { SetProperty(ref dataSourceWizardSettings, value, () => DataSourceWizardSettings); }
		}
		public bool EnableCustomSql {
			// The value lives in the settings object rather than in its own field, so the property
			// and DataSourceWizardSettings.SqlWizardSettings always agree.
			get { return dataSourceWizardSettings.SqlWizardSettings.EnableCustomSql; }
			protected set {
				SetProperty(() => dataSourceWizardSettings.SqlWizardSettings.EnableCustomSql, value, () => {
					RaisePropertyChanged(() => EnableCustomSql);
				});
			}
		}
		public IEnumerable<EntryBase> ServicesRegistry {
			get { return servicesRegistry; }
			protected set { SetProperty(ref servicesRegistry, value, () => ServicesRegistry); }
		}
		void OnCompleted() {
			// Writes the field directly, so no IsCompleted change notification is raised before
			// the window closes.
			isCompleted = true;
			// Needs an ICurrentWindowService attached to the view that hosts this model.
			var service = GetService<ICurrentWindowService>();
			service.Close();
		}
	}
}
