/*
 * Lets XAML use four of the designer's value converters directly as markup extensions, because
 * each class only names its converter as the generic argument of MarkupExtension.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CollapsedBandTitleToVisibilityConverterExtension : MarkupExtension<CollapsedBandTitleToVisibilityConverter> {
	}
	public class StringToUpperConverterExtension : MarkupExtension<StringToUpperConverter> {
	}
	public class ReportStorageToCanOpenConverterExtension : MarkupExtension<ReportStorageToCanOpenConverter> {
	}
	public class ReportStorageToCanCreateNewConverterExtension : MarkupExtension<ReportStorageToCanCreateNewConverter> {
	}
}
