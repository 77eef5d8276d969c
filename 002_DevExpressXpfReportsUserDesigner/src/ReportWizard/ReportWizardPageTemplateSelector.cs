/*
 * Exposes the data source wizard page template selector here, adding no behavior.
 */
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	 public class ReportWizardPageTemplateSelector : Xpf.DataAccess.DataSourceWizard.DataSourceWizardPageTemplateSelector {
	}
}
