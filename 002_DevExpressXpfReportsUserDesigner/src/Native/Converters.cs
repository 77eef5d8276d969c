/*
 * Rewrites a dotted property path so that its last segment becomes a set property name. A markup
 * extension builds the converter with that name, so XAML can use it directly in a binding. Only
 * the forward direction is supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	[MarkupExtensionReturnType(typeof(IValueConverter))]
	public class PropertyPathToEditablePropertyPathConverterExtension : MarkupExtension {
		public string EditablePropertyName { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Each ProvideValue call returns a new converter, so every place this extension is
			// used gets its own instance.
			return new PropertyPathToEditablePropertyPathConverter() { EditablePropertyName = EditablePropertyName };
		}
	}
	public class PropertyPathToEditablePropertyPathConverter : IValueConverter {
		public string EditablePropertyName { get; set; }
		/// <summary>
		/// Example: "Series.View.Color" with EditablePropertyName "Value" gives
		/// "Series.View.Value". A path with no dot, such as "Color", gives just "Value". Input that
		/// is not a string gives null.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var propertyPath = value as string;
			if(propertyPath == null)
				return null;
			var names = propertyPath.Split(new[] { '.' });
			// Every segment is kept except the last one. With one segment, Take(0) keeps nothing.
			var result = names.Take(names.Length - 1).ToList();
			result.Add(EditablePropertyName);
			return string.Join(".", result);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
