/*
 * Produces default values for report parameters and converts raw values to a parameter's type, for
 * both single-value and multi-value parameters. ConverterValue sends null, and empty strings when
 * nulls are allowed, to GetDefaultValue. It sends single values to SafeConvert and everything else
 * to ProcessMultiValue, which converts each element and builds a typed array.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Parameters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    internal static class ParameterValueProcessor {
        /// <summary>
        /// For a single value, it returns null when allowNull is set, otherwise the ParameterHelper
        /// default. For multiple values, it returns an empty array of the type unless
        /// nullAsDefaultMultiValue is set. Example: typeof(int) with multiValue gives int[0].
        /// </summary>
        public static object GetDefaultValue(Type type, bool multiValue = false, bool nullAsDefaultMultiValue = false,
                                      bool allowNull = false)
        {
            Guard.ArgumentNotNull(type, "type");

            if (!multiValue)
            {
                if (allowNull)
                {
                    return (object)null;
                }
                return ParameterHelper.GetDefaultValue(type);
            }
            if (!nullAsDefaultMultiValue)
            {
                return (object)Array.CreateInstance(type, 0);
            }
            return (object)null;
        }

        public static object ConverterValue(object value, Type parameterType, bool multiValue, bool allowNull) {
            if (value == null || (allowNull && value is string && String.IsNullOrEmpty(value as string))) {
                // Passing false means a null multi-value input becomes an empty array, not null.
                return GetDefaultValue(parameterType, multiValue, false, allowNull);
            }
            if(!multiValue) {
                return SafeConvert(value, parameterType);
            }
            return ProcessMultiValue(value, parameterType);
        }
        static object ProcessMultiValue(object value, Type parameterType) {
            var enumerable = value as IEnumerable;
            // Strings are enumerable as chars, so they are excluded. A string or non-enumerable
            // value is wrapped unconverted in a one-element object array.
            if (enumerable == null || enumerable is string) {
                return new [] {value};
            }
            var res = enumerable.Cast<object>().Select(x => SafeConvert(x, parameterType)).ToList();
            // ToArray(parameterType) builds an array of that element type and throws if a
            // converted element can't be stored in it.
            return new ArrayList(res).ToArray(parameterType);
        }
        static object SafeConvert(object value, Type parameterType) {
            TypeConverter converter = TypeDescriptor.GetConverter(parameterType) ?? new TypeConverter();
            // Conversion happens only when the value's type isn't assignable. Example: "5" for an
            // int parameter goes through the Int32 converter to 5, while an int passes through
            // unchanged.
            if (converter != null && !parameterType.IsAssignableFrom(value.GetType()))
                return converter.ConvertFrom(value);
            return value;
        }
    }
}
