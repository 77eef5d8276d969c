/*
 * Markup extension that creates a new ShapeBaseTypeToVisibilityConverter per use and passes on the
 * Type string set in XAML.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ShapeBaseTypeToVisibilityConverterExtension : MarkupExtension {
		public string Type { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ShapeBaseTypeToVisibilityConverter() { Type = Type };
		}
	}
}
