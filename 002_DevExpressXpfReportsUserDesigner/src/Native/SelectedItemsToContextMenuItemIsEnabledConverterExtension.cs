/*
 * Markup extension that gives XAML a new SelectedItemsToContextMenuItemIsEnabledConverter each
 * time it is evaluated.
 */
using System;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedItemsToContextMenuItemIsEnabledConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SelectedItemsToContextMenuItemIsEnabledConverter();
		}
	}
}
