/*
 * Wraps a diagram selection model and a trimmed string parameter into the parameters of
 * SyncPropertyBehavior. A companion markup extension creates a new converter per XAML use.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SyncPropertyBehaviorConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A null selection yields null rather than an empty parameter object.
			if(value == null) return null;
			// Only conversion to BehaviorParameters is supported; binding to any other target type
			// throws.
			if(targetType != typeof(SyncPropertyBehavior.BehaviorParameters)) throw new NotSupportedException();
			// The parameter must be a non-null string; surrounding whitespace from the XAML
			// attribute is trimmed off.
			return new SyncPropertyBehavior.BehaviorParameters((SelectionModel<DevExpress.Diagram.Core.IDiagramItem>)value, ((string)parameter).Trim());
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SyncPropertyBehaviorConverterExtension : System.Windows.Markup.MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SyncPropertyBehaviorConverter();
		}
	}
}
