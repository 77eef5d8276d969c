/*
 * Holds the report wizard's layout step as a view model: the chosen layout, the page orientation
 * and the field-width option, plus a grouped-report flag. Setting that flag through the view
 * interface refreshes the layouts on offer. A small immutable holder of font settings sits
 * alongside.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraReports.Wizards;
    using DevExpress.XtraReports.Wizards.Views;

    /// <summary>
    /// Immutable once built: every property has a private setter and is assigned only in the
    /// constructor, which turns the family name into a FontFamily.
    /// </summary>
    public class FontOptionsViewModel {
        public FontWeight FontWeight { get; private set; }
        public FontStyle FontStyle { get; private set; }
        public FontFamily FontFamily { get; private set; }
        public double FontSize { get; private set; }
        public Color FontColor { get; private set; }

        public FontOptionsViewModel(string fontName, Color color, double fontSize, FontStyle style, FontWeight weight) {
            this.FontFamily = new FontFamily(fontName);
            this.FontColor = color;
            this.FontSize = fontSize;
            this.FontStyle = style;
            this.FontWeight = weight;
        }
    }

    [POCOViewModel]
    public partial class ChooseReportLayoutPage : WizardPageBase, IChooseReportLayoutPageView, IReportWizardPage {
        bool isGroupedReport;

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_ChooseReportLayout.GetString(); }
        }

        public virtual IEnumerable<ReportLayout> ReportLayouts { get; protected set; }
        public virtual bool AdjustFieldWidth { get; set; }
        public virtual bool Portrait { get; set; }
        public virtual ReportLayout ReportLayout { get; set; }

        /// <summary>
        /// Reachable only through IChooseReportLayoutPageView. The field is written before
        /// UpdateAvailableReportLayouts runs, so that refresh sees the new grouping state.
        /// </summary>
        bool IChooseReportLayoutPageView.IsGroupedReport {
            get { return isGroupedReport; }
            set {
                isGroupedReport = value;
                UpdateAvailableReportLayouts();
            }
        }
    }
}
