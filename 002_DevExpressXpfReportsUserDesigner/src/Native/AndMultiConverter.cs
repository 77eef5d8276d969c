/*
 * Combines several bound values into one Boolean by logical AND. The markup extension hands XAML a
 * new converter each time it is used, and converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	
	public class AndMultiConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AndMultiConverter();
		}
	}

	public class AndMultiConverter : IMultiValueConverter {
		#region Implementation of IMultiValueConverter
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Each value becomes a bool?, and anything that is not a Boolean counts as false, so
			// {true, null} gives false. Aggregate has no seed, so an empty values array makes it
			// throw InvalidOperationException.
			return values.Select(x => x as bool?).Select(x => x.GetValueOrDefault()).Aggregate((a, b) => a & b);
		}

		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
	
}
