/*
 * Turns a ColorType value into localized display text for one-way XAML bindings. ProvideValue
 * returns the instance itself, so the converter can be used directly as a markup extension.
 */
using static DevExpress.Xpf.Reports.UserDesigner.Editors.ColorUITypeEditor;
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class ColorTypeToDisplayNameConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ColorType? color = value as ColorType?;
            if (!color.HasValue)
            {
                // Values that are not a ColorType pass through unchanged.
                return value;
            }
            ReportDesignerStringId localizationId;
            // Builds the resource id name from the enum member, so member X gives "ColorEditor_X".
            // If no ReportDesignerStringId has that name, TryParse leaves localizationId at its
            // default value, and that value is what gets looked up.
            Enum.TryParse<ReportDesignerStringId>(string.Concat("ColorEditor_", color.Value.ToString()), out localizationId);
            return localizationId.GetString();
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
