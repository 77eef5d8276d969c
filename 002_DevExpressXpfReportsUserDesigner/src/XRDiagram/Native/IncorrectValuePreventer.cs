/*
 * Builds a pass-through binding converter that acts only on the way back: a value equal to
 * default(T) is replaced with a freshly computed fallback.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    static class IncorrectValuePreventer {
        public static IValueConverter Create<T>(Func<T> getFallbackValue) {
            return new IncorrectValuePreventerCore<T>(getFallbackValue);
        }
        sealed class IncorrectValuePreventerCore<T> : IValueConverter {
            readonly Func<T> getFallbackValue;
            public IncorrectValuePreventerCore(Func<T> getFallbackValue) {
                Guard.ArgumentNotNull(getFallbackValue, "getFallbackValue");
                this.getFallbackValue = getFallbackValue;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return value;
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                // For T of int a returned 0 becomes the fallback, and for a reference type null
                // does. A boxed value of another type, such as 0.0 when T is int, is not equal and
                // passes through.
                if(object.Equals(value, default(T)))
                    return getFallbackValue();
                return value;
            }
        }
    }
}
