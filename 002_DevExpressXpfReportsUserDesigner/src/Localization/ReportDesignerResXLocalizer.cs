/*
 * Supplies the report designer's localized strings. ReportDesignerResXLocalizer reads them from
 * the LocalizationRes resources embedded in this assembly, and the markup extensions let XAML look
 * up designer, pivot grid and report strings by id. GetString offers the same lookup for designer
 * ids in code.
 */
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;
using System;
using System.Resources;
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
    public class ReportDesignerResXLocalizer : DXResXLocalizer<ReportDesignerStringId> {
        public ReportDesignerResXLocalizer() : base(new ReportDesignerLocalizer()) { }
        protected override ResourceManager CreateResourceManagerCore() {
            return new ResourceManager("DevExpress.Xpf.Reports.UserDesigner.LocalizationRes", typeof(ReportDesignerResXLocalizer).Assembly);
        }
    }
    public class ReportDesignerStringIdExtension : MarkupExtension {
        public ReportDesignerStringId StringId { get; set; }
        /// <summary>
        /// The string is resolved once, when XAML evaluates the extension, and serviceProvider is
        /// not used. The other two extensions work the same way.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return ReportDesignerLocalizer.GetString(StringId);
        }
    }
    public class PivotGridStringIdExtension : MarkupExtension {
        public XtraPivotGrid.Localization.PivotGridStringId StringId { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return XtraPivotGrid.Localization.PivotGridLocalizer.GetString(StringId);
        }
    }
    internal static class StringIdExtensions {
        public static string GetString(this ReportDesignerStringId stringId) {
            return ReportDesignerLocalizer.GetString(stringId);
        }
    }
    public class ReportStringIdExtension : MarkupExtension {
        public XtraReports.Localization.ReportStringId StringId { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return XtraReports.Localization.ReportStringIdExtensions.GetString(StringId);
        }
    }
}
