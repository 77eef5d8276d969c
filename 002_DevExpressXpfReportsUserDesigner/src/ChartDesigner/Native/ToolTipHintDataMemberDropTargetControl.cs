/*
 * Binds the edited series' tooltip hint data member. AllowedScaleTypes is not overridden, so the
 * base {Auto} applies and AllowDrow accepts any field.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System.Windows.Markup;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	public class ToolTipHintDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ToolTipHintDropTargetControlText, GetDataMember());
		}
		protected ScaleType[] ToolTipHintScaleTypes {
			get { return new ScaleType[0]; }
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		/// <summary>
		/// Returns the replaced value so the base transaction can restore it on undo.
		/// </summary>
		protected override string UpdateDataMember(string value, SeriesBase series) {
			string originalValue = series.ToolTipHintDataMember;
			series.ToolTipHintDataMember = value;
			return originalValue;
		}
		/// <summary>
		/// Reads from the selected series, or from the series template when no series is selected.
		/// </summary>
		internal override string GetDataMember() {
			return GetEditingSeries().ToolTipHintDataMember;
		}
	}
}
