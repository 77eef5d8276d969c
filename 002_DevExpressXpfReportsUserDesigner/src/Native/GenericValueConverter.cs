/*
 * Wraps a pair of typed delegates as a WPF IValueConverter, so a binding can use lambdas instead
 * of a separate converter class. Create is the only way to build one. The forward delegate is
 * required. The backward delegate may be null, which makes the converter one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class GenericValueConverter {
        public static IValueConverter Create<TSource, TTarget>(Func<TSource, TTarget> convertMethod, Func<TTarget, TSource> convertBackMethod) {
            return new GenericValueConverterImpl<TSource, TTarget>(convertMethod, convertBackMethod);
        }
        sealed class GenericValueConverterImpl<TSource, TTarget> : IValueConverter {
            readonly Func<TSource, TTarget> convertMethod;
            readonly Func<TTarget, TSource> convertBackMethod;
            public GenericValueConverterImpl(Func<TSource, TTarget> convertMethod, Func<TTarget, TSource> convertBackMethod) {
                DevExpress.Utils.Guard.ArgumentNotNull(convertMethod, "convertMethod");
                this.convertMethod = convertMethod;
                this.convertBackMethod = convertBackMethod;
            }
            /// <summary>
            /// The incoming value is cast straight to TSource, so a value of any other type throws
            /// InvalidCastException instead of being converted.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return this.convertMethod((TSource)value);
            }
            /// <summary>
            /// This is an explicit interface implementation, so it can only be called through
            /// IValueConverter. Without a back delegate it throws NotSupportedException.
            /// </summary>
            object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                if(this.convertBackMethod == null) {
                    throw new NotSupportedException();
                }
                return this.convertBackMethod((TTarget)value);
            }
        }
    }
}
