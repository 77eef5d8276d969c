// Value converters that the markup extensions of the copy's Native folder create
// (BandKindToTextConverterExtension, DrawingColorToMediaBrushConverterExtension, PaddingInfoToThicknessConverterExtension,
// ParameterTypeDisplayNameConverterExtension, ShapeBaseTypeToVisibilityConverterExtension,
// WidthToThicknessConverterExtension, WidthToNegativeMarginConverterExtension, BooleanAndConverterExtension,
// EmptyStringToNullConverterExtension, TextAlignmentButtonCheckedConverterExtension) but the copy lacks.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public abstract class OneWayValueConverter : IValueConverter {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    // A band kind as words: GroupHeader gives "Group Header".
    public class BandKindToTextConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value == null ? string.Empty : SplitWords(value.ToString());
        }
        internal static string SplitWords(string name) {
            var result = new StringBuilder();
            for(int i = 0; i < name.Length; i++) {
                if(i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                    result.Append(' ');
                result.Append(name[i]);
            }
            return result.ToString();
        }
    }

    // A System.Drawing color (a report control's) as a WPF brush; Color.Empty and non-colors give no brush.
    public class DrawingColorToMediaBrushConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(!(value is System.Drawing.Color))
                return null;
            var color = (System.Drawing.Color)value;
            if(color.IsEmpty)
                return null;
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }
    }

    // A control's padding as a WPF thickness, converted from the padding's dpi to 96 dpi; undefined padding is none.
    public class PaddingInfoToThicknessConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(!(value is PaddingInfo))
                return new Thickness();
            var padding = (PaddingInfo)value;
            if(padding.IsUndefined || padding.Dpi <= 0)
                return new Thickness();
            double scale = 96.0 / padding.Dpi;
            return new Thickness(padding.Left * scale, padding.Top * scale, padding.Right * scale, padding.Bottom * scale);
        }
    }

    // A parameter's value type by the name registered for it in ParameterTypeRegistrator.
    public class ParameterTypeDisplayNameConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var type = value as Type;
            return type == null ? null : ParameterTypeRegistrator.GetDisplayName(type);
        }
    }

    // Visible when the shape's type, or one of its base types, has the name given in Type.
    public class ShapeBaseTypeToVisibilityConverter : OneWayValueConverter {
        public string Type { get; set; }
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture) {
            for(System.Type type = value == null ? null : value.GetType(); type != null; type = type.BaseType) {
                if(type.Name == Type)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
    }

    // A width as a left offset.
    public class WidthToThicknessConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is double ? new Thickness((double)value, 0, 0, 0) : new Thickness();
        }
    }

    // A width as a negative left offset, pulling an element back by that width.
    public class WidthToNegativeMarginConverter : OneWayValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is double ? new Thickness(-(double)value, 0, 0, 0) : new Thickness();
        }
    }

    // True when every value is true.
    public class BooleanAndConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            return values != null && values.All(x => x is bool && (bool)x);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    // An empty string edits as no value, and no value shows as an empty string.
    public class EmptyStringToNullConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value as string == string.Empty ? null : value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value == null ? string.Empty : value;
        }
    }

    // A toolbar alignment button is checked when the selection has its alignment; checking it sets that alignment.
    public class TextAlignmentButtonCheckedConverter : IValueConverter {
        public DevExpress.XtraPrinting.TextAlignment TextAlignment { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is DevExpress.XtraPrinting.TextAlignment && (DevExpress.XtraPrinting.TextAlignment)value == TextAlignment;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is bool && (bool)value ? (object)TextAlignment : Binding.DoNothing;
        }
    }
}
