/*
 * Supplies XAML with a fixed list of nullable border widths from 0 to 10, without 7 and 9, as the
 * same array every time.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Collections.Generic;
	using System.Windows.Markup;

	public class BorderWidthsProvider : MarkupExtension {
		static readonly IEnumerable<float?> widths = new float?[] { 0f, 1f, 2f, 3f, 4f, 5f, 6f, 8f, 10f, };

		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return widths;
		}
	}
}
