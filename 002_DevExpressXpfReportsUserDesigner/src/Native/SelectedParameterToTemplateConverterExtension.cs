/*
 * Converts the selected model to the editor template for its report parameter, and serves as its
 * own markup extension so XAML can use it inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedParameterToTemplateConverterExtension : MarkupExtension, IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Null or unset input yields null, as does a selection whose underlying XR object is
			// not a Parameter.
			if(value == null || value == DependencyProperty.UnsetValue)
				return null;
			IMultiModel model = (IMultiModel)value;
			Parameter p = model.GetUnderlyingXRObject<Parameter>();
			if(p == null)
				return null;
			// The parameter's Type, AllowNull and MultiValue pick the template, with MultiValue
			// taking precedence over the type.
			return ParameterTemplateFinder.FindTemplate(p.Type, p.AllowNull, p.MultiValue);
		}
		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
		#region MarkupExtension
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		#endregion
	}
}
