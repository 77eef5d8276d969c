/*
 * Supplies a key gesture string to a binding only while the designer shows one given view kind,
 * with a markup extension that builds the converter in XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DesignerViewKindToKeyGestureConverter : IValueConverter {
        public String KeyGesture { get; set; }
        public ReportDesignerDocumentViewKind ExpectedViewKind { get; set; }
        #region IValueConverter Members

        /// <summary>
        /// Returns null when no gesture is set or the view kind differs. The value must be a
        /// ReportDesignerDocumentViewKind, because the unboxing cast throws for anything else.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(String.IsNullOrEmpty(KeyGesture)) return null;
            if((ReportDesignerDocumentViewKind)value != ExpectedViewKind) return null;
            return KeyGesture;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        #endregion
    }


    public class DesignerViewKindToKeyGestureConverterExtension : MarkupExtension {
        public String KeyGesture { get; set; }
        public ReportDesignerDocumentViewKind ExpectedViewKind { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Each use of the extension creates a new converter that copies both properties.
            return new DesignerViewKindToKeyGestureConverter() {
                ExpectedViewKind = ExpectedViewKind,
                KeyGesture = KeyGesture
            };
        }
    }
}
