/*
 * Lets XAML create an EmptyStringToNullConverter inline, with a new instance for each use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EmptyStringToNullConverterExtension : MarkupExtension<EmptyStringToNullConverter> {
	}
}
