/*
 * Converter that is also its own markup extension and ties a check item to one CategoriesShowMode.
 * The item shows checked when the bound mode equals ShowCategories, and checking it writes that
 * mode back.
 */
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.XtraPrinting;
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ShowCategoriesToIsCheckedConverter:System.Windows.Markup.MarkupExtension, IValueConverter {
		public CategoriesShowMode ShowCategories { get; set; }
		/// <summary>
		/// Returns itself, so the ShowCategories value set in XAML stays on the converter that the
		/// binding uses.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			CategoriesShowMode? mode = value as CategoriesShowMode?;
			// A null value or one that is not a mode shows as unchecked.
			return mode != null ? ((CategoriesShowMode)mode) == ShowCategories : false;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			bool? isChecked = value as bool?;
			// Unchecking leaves the source as it is through Binding.DoNothing. Only checking
			// writes ShowCategories back.
			if(isChecked == null || !((bool)isChecked)) {
				return Binding.DoNothing;
			}
			return ShowCategories;
		}
	}
}
