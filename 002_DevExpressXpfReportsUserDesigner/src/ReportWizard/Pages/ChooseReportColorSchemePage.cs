/*
 * View model for the wizard page where a report color scheme is picked. The presenter hands in the
 * choices through FillColorSchemes, the user's pick is held in ColorScheme, and listeners
 * subscribed through the IChooseReportColorSchemePageView interface are notified by
 * OnColorSchemeChanged. The POCOViewModel attribute lets the DevExpress MVVM runtime generate the
 * bindable subclass from the virtual properties.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.ColorSchemes;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseReportColorSchemePage : WizardPageBase, IChooseReportColorSchemePageView {
		/// <summary>
		/// Private backing delegate for the explicitly implemented interface event, so handlers can
		/// only be attached through IChooseReportColorSchemePageView.
		/// </summary>
		event EventHandler colorSchemeChanged;
		event EventHandler IChooseReportColorSchemePageView.ColorSchemeChanged {
			add { colorSchemeChanged += value; }
			remove { colorSchemeChanged -= value; }
		}


		public override string Description { 
			get {
				return ReportDesignerStringId.ReportWizard_ChooseReportColorSchemePage.GetString();
			}
		}

		/// <summary>
		/// Virtual so the generated POCO subclass can raise change notifications for bindings on
		/// the page.
		/// </summary>
		public virtual ColorScheme ColorScheme {
			get; set;
		}

		public virtual IEnumerable<ColorScheme> AvailableColorSchemes {
			get; protected set;
		}
		/// <summary>
		/// Replaces the whole list; the current ColorScheme is left as it was, so it may no longer
		/// be in the new list.
		/// </summary>
		public void FillColorSchemes(IEnumerable<ColorScheme> colorSchemes) {
			AvailableColorSchemes = colorSchemes;
		}

		/// <summary>
		/// By the DevExpress POCO naming convention, a protected On{Property}Changed method runs
		/// after the virtual ColorScheme property changes, which forwards the change to the
		/// interface event's subscribers.
		/// </summary>
		protected void OnColorSchemeChanged() {
			colorSchemeChanged.Raise(this);
		}
	}
}
