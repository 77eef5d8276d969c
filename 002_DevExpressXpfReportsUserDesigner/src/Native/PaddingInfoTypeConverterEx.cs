/*
 * Extends the padding text converter to parse short forms. "Undefined", in any letter case, gives
 * PaddingInfo.Undefined. One number sets all four sides. Two numbers separated by the culture's
 * list separator give the first to the first two sides and the second to the last two. Non-string
 * input and three or more parts fall back to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class PaddingInfoTypeConverterEx : PaddingInfoTypeConverter {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (!(value is string)) {
                return base.ConvertFrom(context, culture, value);
            }

            string s = ((string)value).Trim();
            if (string.Equals(s, "Undefined", StringComparison.OrdinalIgnoreCase)) {
                return PaddingInfo.Undefined;
            }

            culture = ValidateCulture(culture);
            // With a null culture the current culture is used. In en-US the separator is a comma,
            // so "4,8" splits into two parts.
            string[] items = s.Split(culture.GetListSeparator());

            if (items.Length == 0) {
                throw new ArgumentException("TextParseFailedFormat");
            }

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
            int[] paddings = new int[4];

            if (items.Length == 1) {
                int value1 = (int)converter.ConvertFromString(context, culture, items.Single());
                paddings = Enumerable.Repeat(value1, 4).ToArray();
            }
            else if (items.Length == 2) {
                int value1 = (int)converter.ConvertFromString(context, culture, items[0]);
                int value2 = (int)converter.ConvertFromString(context, culture, items[1]);
                // For "4,8" this yields 4, 4, 8, 8, in the order of PaddingInfo's constructor
                // parameters.
                paddings = new[] { value1, value1, value2, value2 };
            }
            else {
                return base.ConvertFrom(context, culture, value);
            }

            // Without a descriptor context the sides are taken at 300 dpi; otherwise the dpi comes
            // from the context.
            float dpi = (context != null) ? GetDpi(context) : 300f;
            return new PaddingInfo(paddings[0], paddings[1], paddings[2], paddings[3], dpi);
        }

        CultureInfo ValidateCulture(CultureInfo culture) {
            return culture ?? CultureInfo.CurrentCulture;
        }
    }
}
