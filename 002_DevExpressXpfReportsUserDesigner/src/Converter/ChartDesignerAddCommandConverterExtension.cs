/*
 * Lets XAML create a ChartDesignerAddCommandConverter inline; each ProvideValue call returns a new
 * instance.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Converter {
	using System;
	using System.Windows;
	using System.Windows.Markup;
	public class ChartDesignerAddCommandConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChartDesignerAddCommandConverter();
		}
	}
}
