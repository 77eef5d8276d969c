// Stand-in for DevExpress (FieldList part), written from 002's calls: XtraPrinting padding and its type converter
// (PaddingInfoTypeConverterEx), the culture's list separator, PDF changing permissions, HTML character sets, dash
// style entries, preview strings, page margins, an observable value and text positions.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DevExpress.XtraPrinting {
    // What a reader of an exported PDF may change.
    public enum ChangingPermissions { Nothing, AllowOnlyAnnotations, AllowOnlyComments, AllowOnlyFillingIn, AllowAll }
    // A dash style with the name it is listed under.
    public class BorderDashStyleData {
        public BorderDashStyleData(BorderDashStyle style) { Style = style; }
        public BorderDashStyle Style { get; private set; }
        public string DisplayName { get { return Style.ToString(); } }
        public override string ToString() { return DisplayName; }
    }
    public class HtmlExportOptionsBase {
        public HtmlExportOptionsBase() { CharacterSet = "utf-8"; }
        [TypeConverter(typeof(CharacterSetConverter))]
        public string CharacterSet { get; set; }
    }
    // The character sets of the encodings this machine has, by their web names.
    public class CharacterSetConverter : StringConverter {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            return new StandardValuesCollection(System.Text.Encoding.GetEncodings().Select(x => x.Name).Distinct().OrderBy(x => x).ToArray());
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            var name = value as string;
            if(destinationType == typeof(string) && name != null) {
                var info = System.Text.Encoding.GetEncodings().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if(info != null)
                    return info.DisplayName;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    // Paddings of a control in units of the given dpi; Undefined marks a padding that is not set.
    public partial struct PaddingInfo : IEquatable<PaddingInfo> {
        public static readonly PaddingInfo Undefined = new PaddingInfo(-1, -1, -1, -1, 0f);
        public PaddingInfo(int left, int right, int top, int bottom, float dpi) : this() {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
        public bool IsUndefined { get { return Equals(Undefined); } }
        public bool Equals(PaddingInfo other) {
            return Left == other.Left && Right == other.Right && Top == other.Top && Bottom == other.Bottom && Dpi == other.Dpi;
        }
        public override bool Equals(object obj) { return obj is PaddingInfo && Equals((PaddingInfo)obj); }
        public override int GetHashCode() { return Left ^ (Right << 8) ^ (Top << 16) ^ (Bottom << 24); }
        public override string ToString() {
            return IsUndefined ? "Undefined" : string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", Left, Right, Top, Bottom);
        }
    }
}

namespace DevExpress.XtraPrinting.Design {
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    // Reads "left, right, top, bottom" (the culture's list separator) into a PaddingInfo in the dpi of the
    // control being edited.
    public class PaddingInfoTypeConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            var text = value as string;
            if(text == null)
                return base.ConvertFrom(context, culture, value);
            culture = culture ?? CultureInfo.CurrentCulture;
            string[] items = text.Trim().Split(culture.GetListSeparator());
            if(items.Length != 4)
                throw new ArgumentException("TextParseFailedFormat");
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
            int[] values = items.Select(x => (int)converter.ConvertFromString(context, culture, x)).ToArray();
            return new PaddingInfo(values[0], values[1], values[2], values[3], context != null ? GetDpi(context) : 300f);
        }
        // The Dpi of the edited control when it has one, else 300 (document units).
        protected float GetDpi(ITypeDescriptorContext context) {
            var instance = context == null ? null : context.Instance;
            var property = instance == null ? null : TypeDescriptor.GetProperties(instance)["Dpi"];
            return property != null && property.PropertyType == typeof(float) ? (float)property.GetValue(instance) : 300f;
        }
    }
}

namespace DevExpress.Utils {
    public static class CultureInfoExtensions {
        // The first character of the culture's list separator (',' in the invariant culture).
        public static char GetListSeparator(this CultureInfo culture) {
            var separator = (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator;
            return string.IsNullOrEmpty(separator) ? ',' : separator[0];
        }
    }
}

namespace DevExpress.XtraPrinting.Native {
    // A value kept by its owner: Assign hands reads and writes to the owner, and ValueChanged tells the readers.
    public class Observable<T> {
        Func<T> getter;
        Action<T> setter;
        T value;
        public event Action ValueChanged;
        public void Assign(Func<T> getter, Action<T> setter) {
            this.getter = getter;
            this.setter = setter;
        }
        public T Value {
            get { return getter != null ? getter() : value; }
            set {
                if(setter != null)
                    setter(value);
                else
                    this.value = value;
                RaiseValueChanged();
            }
        }
        public void RaiseValueChanged() {
            var handler = ValueChanged;
            if(handler != null)
                handler();
        }
    }
    // Page margins in inches: left, right, top, bottom.
    public class MarginsF {
        public MarginsF(float left, float right, float top, float bottom) {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
        public float Left { get; private set; }
        public float Right { get; private set; }
        public float Top { get; private set; }
        public float Bottom { get; private set; }
    }
    // A line and column in a script.
    public partial struct TextPosition {
        public TextPosition(int line, int column) : this() {
            Line = line;
            Column = column;
        }
        public int Line { get; private set; }
        public int Column { get; private set; }
    }
}

namespace DevExpress.XtraPrinting.Localization {
    public enum PreviewStringId {
        Stnd_MarginKind_Normal, Stnd_MarginKind_Narrow, Stnd_MarginKind_Moderate, Stnd_MarginKind_Wide,
        Msg_ChangingPermissions_All, Msg_ChangingPermissions_AllowOnlyAnnotations, Msg_ChangingPermissions_AllowOnlyComments,
        Msg_ChangingPermissions_AllowOnlyFillingIn, Msg_ChangingPermissions_Nothing, ListLookUpSetting_No,
    }
    public class PreviewLocalizer : DevExpress.Utils.Localization.EnumLocalizer<PreviewStringId> { }
    public static class PreviewStringIdExtensions {
        public static string GetString(this PreviewStringId id) { return PreviewLocalizer.GetString(id); }
    }
}
