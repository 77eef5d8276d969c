/*
 * Binds only the first value data member of the edited series. Drops are limited to fields
 * matching the series' own value scale type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System.Windows.Markup;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	public class ValueDataMembersDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ValueDropTargetControlText, GetDataMember());
		}
		protected override ScaleType[] AllowedScaleTypes {
			// A null series yields an empty list, which AllowDrow treats as accepting any field.
			// Otherwise the single allowed type is the series' ValueScaleType.
			get {
				SeriesBase series = GetEditingSeries();
				return series == null ? new ScaleType[0] : new ScaleType[] { series.ValueScaleType };
			}
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetEditingSeries().ValueDataMembers[0]);
		}
		/// <summary>
		/// Only index 0 is replaced; any further value members are left as they are.
		/// </summary>
		protected override string UpdateDataMember(string value, SeriesBase series) {
			string originalValue = series.ValueDataMembers[0];
			series.ValueDataMembers[0] = value;
			return originalValue;
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ValueDataMembers[0];
		}
	}
}
