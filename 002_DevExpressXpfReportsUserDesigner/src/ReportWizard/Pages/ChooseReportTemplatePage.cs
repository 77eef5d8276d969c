/*
 * View model for the wizard page where a report template is chosen. FillTemplates stores the
 * presenter's template list and preselects its first entry. The presenter then reads and writes
 * the choice as a report type through TemplateReportType, which maps the type onto the matching
 * TemplateInfo held in SelectedTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseReportTemplatePage : WizardPageBase, IChooseReportTemplatePageView, IReportWizardPage {
		public override string Description { 
			get {
				return ReportDesignerStringId.ReportWizard_ChooseReportTemplate_Description.GetString();
			}
		}

		/// <summary>
		/// Protected setter: the list changes only through FillTemplates, which also resets the
		/// selection.
		/// </summary>
		public virtual IEnumerable<TemplateInfo> AvailableTemplates {
			get; protected set;
		}

		public virtual TemplateInfo SelectedTemplate {
			get; set;
		}		

		/// <summary>
		/// Exposes the selection as a bare report Type for the presenter; the getter reads through
		/// SelectedTemplate.
		/// </summary>
		Type IChooseReportTemplatePageView.TemplateReportType {
			get { return SelectedTemplate.ReportType; }
			set {
				// A null type, or a call before any templates were filled, leaves the current
				// selection untouched.
				if(value == null || AvailableTemplates == null)
					return;
				// With no template of that type the selection becomes null; two templates sharing
				// the type make SingleOrDefault throw InvalidOperationException.
				SelectedTemplate = AvailableTemplates.SingleOrDefault(x => x.ReportType == value);
			}
		}

		void IChooseReportTemplatePageView.FillTemplates(IEnumerable<TemplateInfo> templates) {
			AvailableTemplates = templates;
			// An empty list leaves SelectedTemplate null; otherwise the first template is
			// preselected.
			SelectedTemplate = AvailableTemplates.FirstOrDefault();
		}
	}
}
