/*
 * Holds a fixed catalogue of named themes as three public static arrays, filled once when the
 * class is first used, with no methods of its own. Themes lists the theme names, Colors gives each
 * name its color values, and Fonts gives each name a pair of font family names. All three arrays
 * hold the same 19 names in the same order, starting with OfficeTheme.DefaultThemeName. Code that
 * uses them can match entries by name or by matching index, so any theme that is added, removed or
 * reordered must be changed in all three arrays together, or lookups will return another theme's
 * colors or fonts. Because the fields are writable, anything that reads them sees whatever values
 * they hold at that moment.
 */
using DevExpress.Office.Model;
using DevExpress.XtraRichEdit;
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    static partial class OfficeThemeRepository {
        /// <summary>
        /// Catalogue of theme names. Each entry here should have a Colors entry and a Fonts entry
        /// with the same name. Index 0 uses the library's default name constant instead of a
        /// literal string, so it follows that constant if the constant changes. The literal names
        /// must match the strings used in the other two arrays exactly, including spaces and case.
        /// For example, "Blue II" matches only "Blue II" and not "Blue 2".
        /// </summary>
        public static OfficeTheme[] Themes = new OfficeTheme[] {
            new OfficeTheme(OfficeTheme.DefaultThemeName),
            new OfficeTheme("Office"),
            new OfficeTheme("Black"),
            new OfficeTheme("Blue"),
            new OfficeTheme("Blue Warm"),
            new OfficeTheme("Blue II"),
            new OfficeTheme("Blue Green"),
            new OfficeTheme("Green Yellow"),
            new OfficeTheme("Yellow Orange"),
            new OfficeTheme("Orange Red"),
            new OfficeTheme("Red Violet"),
            new OfficeTheme("Violet"),
            new OfficeTheme("Violet II"),
            new OfficeTheme("Median"),
            new OfficeTheme("Paper"),
            new OfficeTheme("Marquee"),
            new OfficeTheme("Slipstream"),
            new OfficeTheme("Flow"),
            new OfficeTheme("Droplet")
        };
        /// <summary>
        /// Each entry pairs a theme name with a ThemeColorPaletteBase built from nine values,
        /// followed by four more values passed straight to OfficeThemeColors. The default entry and
        /// the "Office" entry have the same palette and the same next two values. Only their last
        /// two values are in swapped order, so the two themes differ in just those two slots. Every
        /// value is a uint literal, and most of the last pair begin with 0x99 where the palette
        /// values begin with 0xFF. Changing the order of the constructor arguments would move the
        /// values into different slots.
        /// </summary>
        public static OfficeThemeColors[] Colors = new OfficeThemeColors[] {
            new OfficeThemeColors(OfficeTheme.DefaultThemeName, new ThemeColorPaletteBase(0xFFE64B2E, 0xFF0084C4, 0xFF107FA8, 0xFF00A74A, 0xFF9013A8, 0xFFCA5100, 0xFF4052AC, 0xFF36836B, 0xFF8C4100), 0xFF1a388f, 0xFF769ded, 0x99CFECFF, 0x9975DBFF),
            new OfficeThemeColors("Office", new ThemeColorPaletteBase(0xFFE64B2E, 0xFF0084C4, 0xFF107FA8, 0xFF00A74A, 0xFF9013A8, 0xFFCA5100, 0xFF4052AC, 0xFF36836B, 0xFF8C4100), 0xFF1a388f, 0xFF769ded, 0x9975DBFF, 0x99CFECFF),
            new OfficeThemeColors("Black", new ThemeColorPaletteBase(0xFFefa85b, 0xFF86db5e, 0xFF3c4d34, 0xFF5c394a, 0xFF972b00, 0xFF643d0e, 0xFF20502f, 0xFF127844, 0xFF766000), 0xFff8f8f8, 0xFF004df9, 0x991d3e00, 0x9900d61f),
            new OfficeThemeColors("Blue", new ThemeColorPaletteBase(0xFFf3be69, 0xFF4dddde, 0xFFb8007d, 0xFF8f3e49, 0xFF8e3163, 0xFF9b6006, 0xFF5752ab, 0xFF007dea, 0xFF437283) ,0xFF092838, 0xFF7ee2f0, 0x990083a2, 0x993a7ca5),
            new OfficeThemeColors("Blue Warm", new ThemeColorPaletteBase(0xFFddd69c, 0xFFf3a178, 0xFF9bbcc1, 0xFF798fb0, 0xFFba8064, 0xFF777b9c, 0xFF558173, 0xFF8da792, 0xFF6999a6), 0xFF0f3c75, 0xFFfcf9de, 0x9900adde, 0x9900588f),
            new OfficeThemeColors("Blue II", new ThemeColorPaletteBase(0xFFb1d3ff, 0xFFc3c0ff, 0xFF6f95e0, 0xFF998caa, 0xFFab63d3, 0xFF6d55c8, 0xFFa278b9, 0xFFdea9d0, 0xFF7a6cb0), 0xFF19439e, 0xFF769ded, 0x995285e7, 0x9900e6ff),
            new OfficeThemeColors("Blue Green", new ThemeColorPaletteBase(0xFFbde1dc, 0xFF525bab, 0xFF7b96bd, 0xFF7132ad, 0xFF3e3365, 0xFF102361, 0xFF4b9979, 0xFF2a5c61, 0xFF478a86), 0xFF001b3d, 0xFFD8F2F0, 0x99b77ae8, 0x99407C83),
            new OfficeThemeColors("Green Yellow", new ThemeColorPaletteBase(0xFFe0f6cd, 0xFFfcf9be, 0xFF00ae47, 0xFF2e8e2b, 0xFF462e8b, 0xFF98372b, 0xFFfc8870, 0xFFfdb35e, 0xFFfc6d5d), 0xFF043E01, 0xFFB9F063, 0x997caf58, 0x99d0f067),
            new OfficeThemeColors("Yellow Orange", new ThemeColorPaletteBase(0xFFfcf6ce, 0xFFffd484, 0xFF477810, 0xFF668b04, 0xFF9b6f30, 0xFFfdc608, 0xFF8f6b00, 0xFF968600, 0xFFd66040), 0xFF715200, 0xFFF7E394, 0x99fdcc03, 0x996e5300),
            new OfficeThemeColors("Orange Red", new ThemeColorPaletteBase(0xFFfcd4b6, 0xFFe6e7be, 0xFF3c8d38, 0xFF4c8654, 0xFF5c6213, 0xFF976709, 0xFFfcc423, 0xFFc07d05, 0xFFfc5e1f), 0xFF480F02, 0xFFFDD669, 0x99bf3f1f, 0x997E6002),
            new OfficeThemeColors("Red Violet", new ThemeColorPaletteBase(0xFFeeb798, 0xFFc08e9c, 0xFFafb8b7, 0xFF83808d, 0xFF703f2e, 0xFF87323f, 0xFFa35800, 0xFFdaa400, 0xFF985b5d), 0xFF430013, 0xFFF1E6D4, 0x99c10037, 0x99895f77),
            new OfficeThemeColors("Violet", new ThemeColorPaletteBase(0xFFd0dcb5, 0xFFcc9ac5, 0xFFa6b283, 0xFF9f829c, 0xFF77396a, 0xFF954a7c, 0xFF32673f, 0xFF806a6c, 0xFF8a6b89), 0xFF300443, 0xFFB7CD8B, 0x99B2588E, 0x99728c3c),
            new OfficeThemeColors("Violet II", new ThemeColorPaletteBase(0xFFb1dcdd, 0xFFdbbde3, 0xFF5facdd, 0xFFa895c7, 0xFF9a63c3, 0xFF6750b3, 0xFF806ec9, 0xFFad7cc7, 0xFFc766ce), 0xFF37104e, 0xFFaffed0, 0x99a95acd,0x99a33fdb),
            new OfficeThemeColors("Median", new ThemeColorPaletteBase(0xFFe3deda, 0xFFf2c0d2, 0xFF6f8183, 0xFFb3524e, 0xFF77346b, 0xFFae9400, 0xFF637f71, 0xFF886b5b, 0xFF9e7400), 0xFF170841, 0xFFAEB8B5, 0xE6875A47, 0x99DEC100),
            new OfficeThemeColors("Paper", new ThemeColorPaletteBase(0xFFCEA678, 0xFF9C5774, 0xFF2F84AE, 0xFFD9863F, 0xFF316F5B, 0xFF396A98, 0xFF6071A1, 0xFF934991, 0xFFF1BE35), 0xFF1C6D95, 0xFFFFE82F, 0x99372945, 0x99F37200),
            new OfficeThemeColors("Marquee", new ThemeColorPaletteBase(0xFF73E5E8, 0xFF415785, 0xFF35B0B3, 0xFF438154, 0xFF9ABD8D, 0xFF9c8244, 0xFF00C1F7, 0xFFE2A02F, 0xFFF0792F), 0xFF002252, 0xFFFFECB9, 0x99c86d36, 0x99dd8b29),
            new OfficeThemeColors("Slipstream", new ThemeColorPaletteBase(0xFF39d5eb, 0xFF82e7bf, 0xFFad8ddb, 0xFF4b8be2, 0xFF1f4fad, 0xFF104b75, 0xFFa19a5f, 0xFF9e885e, 0xFF7e76a5), 0xFF017187, 0xFFffe670, 0xCC6026aa, 0x7ed8e9a9),
            new OfficeThemeColors("Flow", new ThemeColorPaletteBase(0xFFa64940, 0xFFe0643a, 0xFFe3b422, 0xFF6ebc56, 0xFF5d76d8, 0xFF7b52ab, 0xFF434c7c, 0xFF32827f, 0xFFae65af), 0xFF732E00, 0xFF9BC2F9, 0x996ebc56, 0x99483687),
            new OfficeThemeColors("Droplet", new ThemeColorPaletteBase(0xFF57c1f3, 0xFF89a7d1, 0xFF2c7a99, 0xFF918f44, 0xFF846243, 0xFFab872f, 0xFF444f81, 0xFF306294, 0xFF3771a7), 0xFF023c64, 0xFFffeea5, 0x9920476f, 0x993a7ca5)
        };
        /// <summary>
        /// Each FontScheme takes two font family names. Several themes pass the same name twice,
        /// for example the default entry and "Office", so both slots use a single family. Others,
        /// such as "Blue", give two different families. The strings are passed as they stand, so
        /// each one has to match the exact spelling of an installed font family wherever the scheme
        /// is applied.
        /// </summary>
        public static OfficeThemeFonts[] Fonts = new OfficeThemeFonts[] {
            new OfficeThemeFonts(OfficeTheme.DefaultThemeName, new FontScheme("Times New Roman", "Times New Roman")),
            new OfficeThemeFonts("Office", new FontScheme("Arial", "Arial")),
            new OfficeThemeFonts("Black", new FontScheme("Lucida Sans", "Lucida Sans")),
            new OfficeThemeFonts("Blue", new FontScheme("Arial Narrow", "Garamond")),
            new OfficeThemeFonts("Blue Warm", new FontScheme("Century Gothic", "Georgia")),
            new OfficeThemeFonts("Blue II", new FontScheme("Cambria", "Segoe UI Light")),
            new OfficeThemeFonts("Blue Green", new FontScheme("Century Gothic", "Calibri")),
            new OfficeThemeFonts("Green Yellow", new FontScheme("Verdana", "Calibri")),
            new OfficeThemeFonts("Yellow Orange", new FontScheme("Segoe UI", "Segoe UI")),
            new OfficeThemeFonts("Orange Red", new FontScheme("Lucida Sans", "Arial Narrow")),
            new OfficeThemeFonts("Red Violet", new FontScheme("Candara", "Times New Roman")),
            new OfficeThemeFonts("Violet", new FontScheme("Corbel", "Calibri")),
            new OfficeThemeFonts("Violet II", new FontScheme("Segoe UI Light", "Cambria")),
            new OfficeThemeFonts("Median", new FontScheme("Tw Cen MT", "Tw Cen MT")),
            new OfficeThemeFonts("Paper", new FontScheme("Constantia", "Bookman Old Style")),
            new OfficeThemeFonts("Marquee", new FontScheme("Franklin Gothic Book", "Franklin Gothic Book")),
            new OfficeThemeFonts("Slipstream", new FontScheme("Calibri", "Garamond")),
            new OfficeThemeFonts("Flow", new FontScheme("Verdana", "Verdana")),
            new OfficeThemeFonts("Droplet", new FontScheme("Segoe UI Light", "Segoe UI Light"))
        };
    }
}
