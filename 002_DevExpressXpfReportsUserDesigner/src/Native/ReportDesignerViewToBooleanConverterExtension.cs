/*
 * Lets XAML create a ReportDesignerViewToBooleanConverter inline, with a new instance for each
 * use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Xpf.Docking;
	public class ReportDesignerViewToBooleanConverterExtension : MarkupExtension<ReportDesignerViewToBooleanConverter> {
	}
}
