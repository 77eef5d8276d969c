/*
 * Supplies XAML with every value of the BorderDashStyle enum, built once in the static constructor
 * and shared by every use. ProvideValue returns the raw enum values when IsEnumResult is true, and
 * otherwise one BorderDashStyleData wrapper for each value.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Markup;
	using DevExpress.XtraPrinting;

	public class BorderDashStylesProviderExtension : MarkupExtension {
		static readonly IEnumerable<BorderDashStyle> styles;

		static readonly IEnumerable<BorderDashStyleData> stylesData;

		static BorderDashStylesProviderExtension() {
			styles = GetStyles();
			// ToArray makes the wrappers once, so each ProvideValue call hands out the same
			// instances.
			stylesData = styles.Select(x => new BorderDashStyleData(x)).ToArray();
		}

		static IEnumerable<BorderDashStyle> GetStyles() {
			return System.Enum.GetValues(typeof(BorderDashStyle)).Cast<BorderDashStyle>().ToArray();
		}

		public bool IsEnumResult { get; set; }

		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			if (IsEnumResult)
				return styles;
			return stylesData;
		}
	}
}
