/*
 * Lets XAML create a BooleanAndConverter inline, with a new instance for each use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BooleanAndConverterExtension : MarkupExtension<BooleanAndConverter> {
	}
}
