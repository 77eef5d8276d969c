/*
 * WPF control that hosts the report wizard on top of the data source wizard base. Its Report
 * property binds two-way: it is read when the default model is created and replaced by the built
 * report when the wizard completes. A single ReportCreationController links the steps. Registering
 * dependencies initializes it and builds the start model, CreateClient hands its ReportProvider to
 * the parameter service, and completion asks it to build the report. A registered customization
 * service may swap the start page and the model during registration.
 */
using System.ComponentModel;
using System.Windows;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native.Selection;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Entity.ProjectModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Authoring;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Views;
using ViewModelBaseExtensions = DevExpress.Mvvm.ViewModelBaseExtensions;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.ColorSchemes;
using DevExpress.XtraEditors;
using DevExpress.DataAccess.Wizard.Services.Implementation.Native;
using DevExpress.DataAccess.Wizard.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public class ReportWizardControl : DataSourceWizardControlBase {
		public static readonly DependencyProperty ReportProperty;
		public static readonly DependencyProperty ReportStorageProperty;

		public static readonly DependencyProperty ReportWizardModelProperty;

		/// <summary>
		/// Registers Report with a null default and two-way binding by default, plus ReportStorage;
		/// the control is made non-focusable, and the wizard starts at the report type page.
		/// </summary>
		static ReportWizardControl() {
			var dProperty = DependencyPropertyRegistrator<ReportWizardControl>.New()
				.Register(x => x.Report, out ReportProperty, (XtraReport)null, 
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register(x => x.ReportStorage, out ReportStorageProperty)
				.OverrideMetadata(FocusableProperty, false)
				.OverrideMetadata(StartPageProperty, typeof(ChooseReportTypePage<XtraReportModel>));
		}

		/// <summary>
		/// Shared by every step; each CreateDefaultReportWizardModel call re-initializes it from
		/// the current Report and ReportStorage.
		/// </summary>
		private readonly ReportCreationController creationController = new ReportCreationController();

		public ReportWizardControl() {
			DefaultStyleKey = typeof(ReportWizardControl);
		}

		public XtraReport Report {
			get { return (XtraReport)GetValue(ReportProperty); }
			set { SetValue(ReportProperty, value); }
		}

		public IReportStorage ReportStorage {
			get { return (IReportStorage)GetValue(ReportStorageProperty); }
			set { SetValue(ReportStorageProperty, value); }
		}
		/// <summary>
		/// Sealed so the base wizard always receives an XtraReportModel, which OnWizardCompleted
		/// later casts back.
		/// </summary>
		sealed protected override IDataSourceModel CreateDefaultWizardModel() {
			return CreateDefaultReportWizardModel();
		}
		internal override sealed bool ShouldMoveToTheEndOfHistory { get { return false; } }
		XtraReportModel CreateDefaultReportWizardModel() {
			creationController.Initialize(Report, ServicesRegistry, ReportStorage);
			return creationController.CreateReportModel();
		}
		sealed protected override void OnWizardCompleted(DevExpress.Data.WizardFramework.Wizard<IDataSourceModel> wizard) {
			OnWizardCompleted((XtraReportModel)wizard.GetResultModel());
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
		}


		void OnWizardCompleted(XtraReportModel xtraReportModel) {
			// The built report may be the same instance as the bound report, since the provider
			// reuses the original; the assignment still pushes it out through the two-way binding.
			Report = creationController.BuildReport(xtraReportModel, ReportStorage);
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		sealed protected override void RegisterDependencies(ViewModelSourceIntegrityContainer container) {
			RegisterReportWizardDependencies(container);
		}

		/// <summary>
		/// The order matters: the default model must be created before CreateClient, because
		/// Initialize sets the ReportProvider that the parameter service needs.
		/// </summary>
		protected virtual void RegisterReportWizardDependencies(ViewModelSourceIntegrityContainer container) {
			base.RegisterDependencies(container);
			reportModel = CreateDefaultReportWizardModel();
			var xtraReportWizardClient = CreateClient();
			xtraReportWizardClient.RegisterDependencies(container);
			var wizardCustomizationService = ServicesRegistry.GetWizardCustomizationService();
			if(wizardCustomizationService != null) {
				// The customization model starts with the current model and start page, and the
				// service may change either before both are read back.
				var wizzardCustomizationModel = new ReportWizardCustomizationModel(reportModel, StartPage);
				wizardCustomizationService.CustomizeReportWizard(wizzardCustomizationModel, container);
				StartPage = wizzardCustomizationModel.StartPage;
				// The model is replaced only when the customization left a non-null one.
				wizzardCustomizationModel.Model.Do(x => reportModel = x);
			}
		}

		/// <summary>
		/// Null until dependencies are registered; DataSourceModelBase returns it to the base
		/// wizard.
		/// </summary>
		XtraReportModel reportModel;
		protected override IDataSourceModel DataSourceModelBase {
			get { return reportModel; }
		}

		XtraReportWizardClient<XtraReportModel> CreateClient() {
			var parameterService = new ReportWizardParameterService(creationController.ReportProvider);
			// When no settings are supplied, the defaults turn custom SQL off and allow several
			// queries.
			var dataSourceWizardSettings = DataSourceWizardSettings ?? new DataSourceWizardSettings {
				SqlWizardSettings = {
					EnableCustomSql = false,
					MultiQueryWizard = true
				}
			};
			return XtraReportWizardClientHelper.CreateClient<XtraReportModel>(dataSourceWizardSettings, parameterService);
		}

		protected override WizardUIPageFactory<IDataSourceModel> CreateWizardPageFactory() {
			return new ProxyWizardUIPageFactory<XtraReportModel>();
		}
	}
}
