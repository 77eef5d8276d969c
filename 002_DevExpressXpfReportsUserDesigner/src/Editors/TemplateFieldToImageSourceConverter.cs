/*
 * Converts a TemplateField into a data-picker icon for one-way bindings. It maps the field's CLR
 * type to a TypeSpecifics value and loads the matching png and svg image pair. ProvideValue
 * returns this same instance, so XAML can use the class directly as a markup extension. Values
 * that are not TemplateField give null.
 */
using System;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.Data.Browsing.Design;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class TemplateFieldToImageSourceConverter : MarkupExtension, IValueConverter {
		const string iconPathTemplate = "DataPicker/{0}.{1}";
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			TemplateField field = value as TemplateField;
			if(field == null)
				return null;
			Type fieldType = field.Type;
			TypeSpecifics typeSpecifics = TypeSpecifics.String;
			// Only decimal and DateTime get their own icons. Decimal shows the Integer icon,
			// DateTime the Date icon, and every other type, including int, keeps the String icon.
			if(fieldType == typeof(decimal))
				typeSpecifics = TypeSpecifics.Integer;
			else if(fieldType == typeof(DateTime))
				typeSpecifics = TypeSpecifics.Date;
			return GetImageSource(typeSpecifics);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		ImageSource GetImageSource(TypeSpecifics typeSpecifics) {
			// The enum is formatted by name, so Date gives "Images/DataPicker/Date.png" with
			// "Images/Svg/DataPicker/Date.svg" as the svg path.
			return ReportDesignerImageLoader.GetImageSource("Images/" + String.Format(iconPathTemplate, typeSpecifics, "png"), "Images/Svg/" + String.Format(iconPathTemplate, typeSpecifics, "svg"));
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
