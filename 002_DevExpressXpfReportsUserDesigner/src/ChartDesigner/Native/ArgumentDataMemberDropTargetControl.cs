/*
 * Presents the argument binding of the series being edited as a drop target. The base class
 * handles the drop itself. These overrides read and write the series' ArgumentDataMember, report
 * whether a member is set, and limit accepted scale types to the series' current argument scale
 * type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.LayoutControl;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.Reports.UserDesigner.ChartDesigner;
    using System.Windows;
    using DevExpress.XtraCharts.Designer.Native;

    public class ArgumentDataMemberDropTargetControl : DataMemberDropTargetControlBase {
        protected override string GetText() {
            return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ArgumentDropTargetControlText, GetDataMember());
        }
        /// <summary>
        /// With no series being edited, the empty array allows no scale type. Otherwise only the
        /// series' own ArgumentScaleType is allowed.
        /// </summary>
        protected override ScaleType[] AllowedScaleTypes {
            get {
                SeriesBase series = GetEditingSeries();
                if (series == null)
                    return new ScaleType[] { };
                return new ScaleType[] { series.ArgumentScaleType };
            }
        }
        /// <summary>
        /// Swaps in the new member and hands back the one it replaced.
        /// </summary>
        protected override string UpdateDataMember(string value, SeriesBase series) {
            string result = series.ArgumentDataMember;
            series.ArgumentDataMember = value;
            return result;
        }
        /// <summary>
        /// Unlike AllowedScaleTypes, this and GetDataMember dereference the editing series without
        /// a null check. An empty string counts as unset, the same as null.
        /// </summary>
        protected override bool GetIsDataMemberSet() {
            return !string.IsNullOrEmpty(GetEditingSeries().ArgumentDataMember);
        }
        internal override string GetDataMember() {
            return GetEditingSeries().ArgumentDataMember;
        }
    }
}
