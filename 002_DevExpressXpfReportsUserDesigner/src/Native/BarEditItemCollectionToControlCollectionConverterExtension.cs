/*
 * Lets XAML place a new BarEditItemCollectionToControlCollectionConverter at each use.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BarEditItemCollectionToControlCollectionConverterExtension: MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new BarEditItemCollectionToControlCollectionConverter();
		}
	}
}
