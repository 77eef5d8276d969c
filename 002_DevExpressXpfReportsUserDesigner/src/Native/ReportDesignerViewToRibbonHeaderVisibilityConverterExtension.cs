/*
 * Lets XAML create a ReportDesignerViewToRibbonHeaderVisibilityConverter inline, with a new
 * instance for each use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Xpf.Docking;
	public class ReportDesignerViewToRibbonHeaderVisibilityConverterExtension : MarkupExtension<ReportDesignerViewToRibbonHeaderVisibilityConverter> {
	}
}
