/*
 * Supplies XAML with a list of character sets. The list is taken from the standard values of the
 * type converter on HtmlExportOptionsBase.CharacterSet, and each value is paired with the string
 * that the same converter produces for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Diagnostics;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CharacterSetItemsSource : MarkupExtension {
		/// <summary>
		/// The Lazy builds the list on the first ProvideValue call; every later use returns that
		/// same list instance.
		/// </summary>
		static readonly Lazy<IEnumerable<CharacterSetItem>> CharacterSets = new Lazy<IEnumerable<CharacterSetItem>>(CreateCharacterSets);
		static IEnumerable<CharacterSetItem> CreateCharacterSets() {
			var properties = TypeDescriptor.GetProperties(typeof(HtmlExportOptionsBase));
			var propertyDescriptor = properties[ExpressionHelper.GetPropertyName<HtmlExportOptionsBase, string>(x => x.CharacterSet)];
			var converter = propertyDescriptor.Converter;
			// ToList materializes the items, so ConvertTo runs once per value rather than on each
			// enumeration.
			return converter.GetStandardValues().Cast<string>().Select(x => new CharacterSetItem(x, (string)converter.ConvertTo(x, typeof(string)))).ToList();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return CharacterSets.Value;
		}
		/// <summary>
		/// Read-only pair that binds as Value for the stored setting and DisplayName for the shown
		/// text.
		/// </summary>
		class CharacterSetItem {
			readonly string value;
			readonly string displayName;
			public CharacterSetItem(string value, string displayName) {
				this.value = value;
				this.displayName = displayName;
			}
			public string Value { get { return value; } }
			public string DisplayName { get { return displayName; } }
		}
	}
}
