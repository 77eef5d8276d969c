/*
 * Lets XAML create a new ComponentToContextMenuTemplateConverter inline, one instance per use.
 */
using System;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ComponentToContextMenuTemplateConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ComponentToContextMenuTemplateConverter();
		}
	}
}
