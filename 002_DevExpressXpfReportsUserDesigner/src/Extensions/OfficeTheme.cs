/*
 * Plain data classes describing a theme: a named color scheme with dark, light and accent color
 * arrays and two hyperlink colors, and a named font scheme with major and minor font sets. Each
 * font set holds a Latin typeface plus typefaces per script. There is no behavior, and every
 * property is freely settable.
 */
using System;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    class OfficeTheme {
        public String Name { get; set; }
        public OfficeThemeColors Colors { get; set; }
        public OfficeThemeFonts Fonts { get; set; }
    }
    class OfficeThemeColors {
        public String Name { get; set; }
        public Color[] DarkColors { get; set; }
        public Color[] LightColors { get; set; }
        public Color[] Accents { get; set; }
        public Color HyperlinkColor { get; set; }
        public Color VisitedHyperlinkColor { get; set; }
    }
    class OfficeThemeFonts {
        public String Name { get; set; }
        public OfficeThemeFontSet MajorFontSet { get; set; }
        public OfficeThemeFontSet MinorFontSet { get; set; }
    }
    class OfficeThemeFontSet {
        public String LatinTypeface { get; set; }
        public OfficeThemeFont[] Fonts { get; set; }
    }
    class OfficeThemeFont {
        public String Script { get; set; }
        public String Typeface { get; set; }
    }
}
