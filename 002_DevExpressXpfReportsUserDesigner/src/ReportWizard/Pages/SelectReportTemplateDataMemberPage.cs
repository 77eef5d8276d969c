/*
 * Wizard page for choosing the data member a report template binds to. The presenter fills
 * AvailableDataMembers through Initialize and the template's required fields through
 * SetTemplateFieldInfo, and the user's choice is read back from SelectedDataMember. Both setters
 * are implemented explicitly, so only code holding the view interface can fill the page.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	public class SelectReportTemplateDataMemberPage : WizardPageBase, ISelectReportTemplateDataMemberPageView, IReportWizardPage {
		public virtual MasterDetailFieldModel SelectedDataMember { get; set; }

		public virtual IEnumerable<TemplateFieldInfo> RequiredTemplateFields { get; protected set; }

		public virtual IEnumerable<MasterDetailFieldModel> AvailableDataMembers { get; protected set; }

		public override string Description {
			get { return "Select the report data member."; }
		}

		void ISelectReportTemplateDataMemberPageView.Initialize(IEnumerable<MasterDetailFieldModel> dataModel) {
			AvailableDataMembers = dataModel;
		}

		void ISelectReportTemplateDataMemberPageView.SetTemplateFieldInfo(IEnumerable<TemplateFieldInfo> templateFieldInfo) {
			RequiredTemplateFields = templateFieldInfo;
		}
	}
}
