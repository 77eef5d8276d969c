/*
 * Gives XAML the names of installed font families, read through System.Drawing, as one shared
 * read-only collection.
 */
using System.Collections.Generic;
using System.Windows.Markup;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {

	public class FontFamiliesCollectionExtension : MarkupExtension {
		/// <summary>
		/// The names are read once, when the class is first used, so fonts installed later do not
		/// appear.
		/// </summary>
		static readonly IEnumerable<string> fontFamilies = 
			System.Drawing.FontFamily.Families.Select(x => x.Name).ToList().AsReadOnly();
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return fontFamilies;
		}
	}
}
