/*
 * Extension methods that read the font name and size reported by an XRRichText document and turn
 * them into WPF values.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.Windows;
    using System.Windows.Media;
    using DevExpress.Utils;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;

    static class RichTextFontHelper {
        public static FontFamily GetActualFontFamily(this XRRichText richText) {
            Guard.ArgumentNotNull(richText, "richText");
            // A null FontName gives a null result rather than a FontFamily built from an empty
            // name.
            return richText.Document.PerformFunction(cp => {
                if(cp.FontName == null)
                    return null;
                return new FontFamily(cp.FontName);
            });
        }
        public static double? GetActualFontSize(this XRRichText richText) {
            // A missing size gives null. Otherwise the value arrives in points and is converted to
            // pixels.
            return richText.Document.PerformFunction<double?>(cp => {
                if(!cp.FontSize.HasValue)
                    return null;
                return WinFontHelper.FontSizeInPointsToPixels(cp.FontSize.Value);
            });
        }
    }
}
