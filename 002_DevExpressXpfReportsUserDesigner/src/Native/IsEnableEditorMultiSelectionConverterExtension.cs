/*
 * Lets XAML create an IsEnableEditorMultiSelectionConverter inline, a new instance per
 * ProvideValue call.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class IsEnableEditorMultiSelectionConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new IsEnableEditorMultiSelectionConverter();
		}
	}
}
