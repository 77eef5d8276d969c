/*
 * Parses margin text written in a short form. An empty or all-blank string gives null, one number
 * sets all four sides, and two numbers fill the sides in pairs. Other part counts, and non-string
 * input, go to the base converter.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using DevExpress.XtraReports.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRMarginsTypeConverterEx : XRMarginsConverter {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) {
                string s = ((string)value).Trim();
                if (s.Length == 0) {
                    return null;
                }
                if (culture == null) {
                    culture = CultureInfo.CurrentCulture;
                }
                // Only the first character of the list separator is used. In en-US that character
                // is a comma, so "5,10" has two parts.
                char ch = culture.TextInfo.ListSeparator[0];
                string[] strArray = s.Split(new char[] { ch });
                // The empty array is always replaced before use, because the remaining branch
                // returns early.
                int[] paddings = new int[0];
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                if (strArray.Length == 1) {
                    // A part that is not an integer, such as "5.5", makes the int converter throw.
                    int value1 = (int)converter.ConvertFromString(context, culture, strArray.Single());
                    paddings = Enumerable.Repeat(value1,4).ToArray();
                }
                else if (strArray.Length == 2) {
                    int value1 = (int)converter.ConvertFromString(context, culture, strArray[0]);
                    int value2 = (int)converter.ConvertFromString(context, culture, strArray[1]);
                    paddings = new int[] { value1, value1, value2,value2 };
                }
                else {
                    return base.ConvertFrom(context, culture, value);
                }
                // Margins takes left, right, top, bottom, which maps to paddings[0], [1], [2],
                // [3]. For "5;10" that gives left 5, right 5, top 10, bottom 10.
                return new Margins(paddings[0], paddings[1], paddings[2], paddings[3]);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
