/*
 * Lists 32 smart tag keys, first those named after report controls and then those named after
 * bands.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	/// <summary>
	/// Implicit numbering gives XtraReportSmartTag 0, XRCrossBandBoxSmartTag 18, SubBandSmartTag 19
	/// and VerticalTotalBandSmartTag 31.
	/// </summary>
	public enum SmartTagThemeKeys {
		XtraReportSmartTag,
		XRLabelSmartTag,
		XRRichTextSmartTag,
		XRCheckBoxSmartTag,
		XRTableCellSmartTag,
		XRCharacterCombSmartTag,
		XRPictureBoxSmartTag,
		XRLineSmartTag,
		XRShapeSmartTag,
		XRBarCodeSmartTag,
		XRChartSmartTag,
		XRGaugeSmartTag,
		XRSparklineSmartTag,
		XRPivotGridSmartTag,
		XRSubreportSmartTag,
		XRTableOfContentsSmartTag,
		XRPageInfoSmartTag,
		XRCrossBandLineSmartTag,
		XRCrossBandBoxSmartTag,
		SubBandSmartTag,
		BandSmartTag,
		ReportHeaderBandSmartTag,
		ReportFooterBandSmartTag,
		PageHeaderBandSmartTag,
		PageFooterBandSmartTag,
		DetailBandSmartTag,
		DetailReportBandSmartTag,
		GroupHeaderBandSmartTag,
		GroupFooterBandSmartTag,
		VerticalHeaderBandSmartTag,
		VerticalDetailBandSmartTag,
		/// <summary>
		/// The trailing comma is allowed, so a new member can follow without editing this line.
		/// </summary>
		VerticalTotalBandSmartTag,
	}
}
