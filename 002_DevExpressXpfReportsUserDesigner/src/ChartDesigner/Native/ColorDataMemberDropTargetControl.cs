/*
 * Binds a chart series' color data member by drag and drop. Only numerical or qualitative fields
 * are accepted. The edited series is the selected series, or the chart's series template when no
 * series is selected.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System.Windows.Markup;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.Data.Browsing;
	using DevExpress.XtraCharts.Native;
	public class ColorDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			// Shows the localized color label with the current member in parentheses, or the
			// no-data text when the member is empty.
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ColorDropTargetControlText, GetDataMember());
		}
		/// <summary>
		/// AllowDrow accepts a field if it passes the check for either type.
		/// </summary>
		protected override ScaleType[] AllowedScaleTypes {
			get { return new ScaleType[] { ScaleType.Numerical, ScaleType.Qualitative }; }
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		/// <summary>
		/// Returns the value it replaced, so the base transaction can restore it on undo.
		/// </summary>
		protected override string UpdateDataMember(string value, SeriesBase series) {
			string originalValue = series.ColorDataMember;
			series.ColorDataMember = value;
			return originalValue;
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ColorDataMember;
		}
	}
}
