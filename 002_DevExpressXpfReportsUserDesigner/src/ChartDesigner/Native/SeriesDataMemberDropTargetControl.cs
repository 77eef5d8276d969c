/*
 * Binds the chart-wide SeriesDataMember, which is stored on the XRChart rather than on a series.
 * It takes no scale type restriction, and it writes through the diagram's selection model instead
 * of the base transaction.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Windows.Markup;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	using DevExpress.XtraReports.UI;
	public class SeriesDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_SeriesDropTargetControlText, GetDataMember());
		}
		protected override ScaleType[] AllowedScaleTypes {
			// An empty array makes AllowDrow accept any field.
			get { return new ScaleType[0]; }
		}
		/// <summary>
		/// Sets only the member name on the chart through the selection model. The base converter
		/// and UpdateDataMember are bypassed.
		/// </summary>
		protected override void SetBindingData(BindingData bindingData) {
			DesignerXRChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<XRChart, string>(x => x.SeriesDataMember, bindingData.Member);
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			// Reached only through the base SetBindingData, which this class overrides.
			throw new NotSupportedException();
		}
		internal override string GetDataMember() {
			// Read from the chart, so the selected series does not matter.
			return DesignerXRChartDiagramItem.XRObject.SeriesDataMember;
		}
	}
}
