/*
 * Backs the report wizard's report-type step: the view binds to the offered types and to the
 * chosen type. Each change of the chosen type is forwarded to the handlers subscribed through the
 * view interface's ReportTypeChanged event.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System;
    using System.Collections.Generic;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraReports.Wizards;
    using DevExpress.XtraReports.Wizards.Views;

    [POCOViewModel]
    public partial class ChooseReportTypePage : WizardPageBase, IChooseReportTypePageView, IReportWizardPage {
        IEnumerable<ReportType> types;
        event EventHandler reportTypeChanged;

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_ChooseReportType.GetString(); }
        }

        public IEnumerable<ReportType> ReportTypes {
            get { return GetAvailableReportTypes(); }
        }
        public virtual ReportType ReportType { get; set; }

        /// <summary>
        /// The POCO proxy calls this after ReportType changes. Do invokes the delegate only when it
        /// is not null, so a change with no subscribers does nothing.
        /// </summary>
        protected void OnReportTypeChanged() {
            reportTypeChanged.Do(x => x(this, EventArgs.Empty));
        }

        /// <summary>
        /// The event is exposed only through the interface; the private field behind it is what
        /// OnReportTypeChanged raises.
        /// </summary>
        event EventHandler IChooseReportTypePageView.ReportTypeChanged {
            add { reportTypeChanged += value; }
            remove { reportTypeChanged -= value; }
        }
    }
}
