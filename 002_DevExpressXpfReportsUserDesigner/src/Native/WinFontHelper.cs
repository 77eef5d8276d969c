/*
 * Static conversions between System.Drawing or XtraPrinting font, alignment and color values and
 * their WPF counterparts, plus helpers for diagram font traits. Font style flags convert both
 * ways. A combined XtraPrinting alignment is split into separate WPF horizontal and vertical
 * alignments and rebuilt from them. Sizes convert through the ratio of 96 pixels to 72 points per
 * inch.
 */
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using DevExpress.XtraPrinting;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Drawing.Color;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class WinFontHelper {
		/// <summary>
		/// Starts from Regular, which has no bits set, and ORs in one bit per set trait. For
		/// example, bold with underline gives Bold|Underline.
		/// </summary>
		public static FontStyle GetFontStyle(DevExpress.Diagram.Core.Native.FontTraits fontTraits)
		{
			FontStyle style = FontStyle.Regular;
			if (fontTraits.IsFontBold)
				style |= FontStyle.Bold;
			if (fontTraits.IsFontItalic)
				style |= FontStyle.Italic;
			if (fontTraits.IsFontStrikethrough)
				style |= FontStyle.Strikeout;
			if (fontTraits.IsFontUnderline)
				style |= FontStyle.Underline;
			return style;
		}
		/// <summary>
		/// Inverse of GetFontStyle. Every trait is overwritten from its bit, so traits whose bit is
		/// missing from the style are cleared, not kept.
		/// </summary>
		public static void SetFontStyle(DevExpress.Diagram.Core.Native.FontTraits fontTraits, FontStyle style)
		{
			fontTraits.IsFontBold = (style & FontStyle.Bold) != 0;
			fontTraits.IsFontItalic = (style & FontStyle.Italic) != 0;
			fontTraits.IsFontStrikethrough = (style & FontStyle.Strikeout) != 0;
			fontTraits.IsFontUnderline = (style & FontStyle.Underline) != 0;
		}
		/// <summary>
		/// The horizontal value picks the column and the vertical value picks the row. Top and
		/// Stretch both fall to the Top row, so Right with Stretch gives TopRight.
		/// </summary>
		public static DevExpress.XtraPrinting.TextAlignment ConvertToXtraTextAlignment(System.Windows.TextAlignment hlignment, System.Windows.VerticalAlignment vAlignment) {
			switch (hlignment) {
				case System.Windows.TextAlignment.Center:
					switch (vAlignment) {
						case System.Windows.VerticalAlignment.Center: return TextAlignment.MiddleCenter;
						case System.Windows.VerticalAlignment.Bottom: return TextAlignment.BottomCenter;
					}
					return TextAlignment.TopCenter;
				case System.Windows.TextAlignment.Right:
					switch (vAlignment) {
						case System.Windows.VerticalAlignment.Center: return TextAlignment.MiddleRight;
						case System.Windows.VerticalAlignment.Bottom: return TextAlignment.BottomRight;
					}
					return TextAlignment.TopRight;
				case System.Windows.TextAlignment.Left:
					switch (vAlignment) {
						case System.Windows.VerticalAlignment.Center: return TextAlignment.MiddleLeft;
						case System.Windows.VerticalAlignment.Bottom: return TextAlignment.BottomLeft;
					}
					return TextAlignment.TopLeft;
			}
			// Reached for Justify and for any horizontal value not matched above, which all map to
			// the Justify column.
			switch (vAlignment) {
				case System.Windows.VerticalAlignment.Center: return TextAlignment.MiddleJustify;
				case System.Windows.VerticalAlignment.Bottom: return TextAlignment.BottomJustify;
			}
			return TextAlignment.TopJustify;
		}
		/// <summary>
		/// Keeps only the horizontal part of the alignment. Together with
		/// ConvertToVerticalAlignment it round-trips: MiddleRight splits into Right and Center,
		/// which ConvertToXtraTextAlignment rebuilds as MiddleRight.
		/// </summary>
		public static System.Windows.TextAlignment ConvertToTextAlignment(this DevExpress.XtraPrinting.TextAlignment alignment) {
			switch (alignment) {
				case DevExpress.XtraPrinting.TextAlignment.TopCenter: return System.Windows.TextAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.MiddleCenter: return System.Windows.TextAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.BottomCenter: return System.Windows.TextAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.TopRight: return System.Windows.TextAlignment.Right;
				case DevExpress.XtraPrinting.TextAlignment.MiddleRight: return System.Windows.TextAlignment.Right;
				case DevExpress.XtraPrinting.TextAlignment.BottomRight: return System.Windows.TextAlignment.Right;
				case DevExpress.XtraPrinting.TextAlignment.TopLeft: return System.Windows.TextAlignment.Left;
				case DevExpress.XtraPrinting.TextAlignment.MiddleLeft: return System.Windows.TextAlignment.Left;
				case DevExpress.XtraPrinting.TextAlignment.BottomLeft: return System.Windows.TextAlignment.Left;
			}
			// All Justify variants and any unlisted value end here.
			return System.Windows.TextAlignment.Justify;
		}
		public static System.Windows.VerticalAlignment ConvertToVerticalAlignment(this DevExpress.XtraPrinting.TextAlignment alignment) {
			switch (alignment) {
				case DevExpress.XtraPrinting.TextAlignment.MiddleCenter: return System.Windows.VerticalAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.MiddleRight: return System.Windows.VerticalAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.MiddleLeft: return System.Windows.VerticalAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.MiddleJustify: return System.Windows.VerticalAlignment.Center;
				case DevExpress.XtraPrinting.TextAlignment.BottomCenter: return System.Windows.VerticalAlignment.Bottom;
				case DevExpress.XtraPrinting.TextAlignment.BottomRight: return System.Windows.VerticalAlignment.Bottom;
				case DevExpress.XtraPrinting.TextAlignment.BottomLeft: return System.Windows.VerticalAlignment.Bottom;
				case DevExpress.XtraPrinting.TextAlignment.BottomJustify: return System.Windows.VerticalAlignment.Bottom;
			}
			// Top-row alignments and any unlisted value give Top.
			return System.Windows.VerticalAlignment.Top;
		}
		/// <summary>
		/// Copies the alpha, red, green and blue channels unchanged, and creates a new brush on
		/// each call.
		/// </summary>
		public static System.Windows.Media.Brush ColorToBrush(this Color color)
		{
			return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
		}
		public static System.Windows.Media.Color ColorToColor(this Color color)
		{
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}
		/// <summary>
		/// Only the Bold bit is read, so every non-bold font maps to Regular weight.
		/// </summary>
		public static System.Windows.FontWeight FontToFontWeight(this Font font)
		{
			if((font.Style & FontStyle.Bold) == 0)
				return FontWeights.Regular;
			return FontWeights.Bold;
		}
		public static System.Windows.FontStyle FontToFontStyle(this Font font)
		{
			if ((font.Style & FontStyle.Italic) == 0)
				return FontStyles.Normal;
			return FontStyles.Italic;
		}
		/// <summary>
		/// When both bits are set, the result is a new collection holding strikethrough followed by
		/// underline. When neither is set, the result is null.
		/// </summary>
		public static System.Windows.TextDecorationCollection FontToTextDecorations(this Font font)
		{
			bool underline = (font.Style & FontStyle.Underline) != 0;
			bool strikeout = (font.Style & FontStyle.Strikeout) != 0;
			if (underline && strikeout)
				return new TextDecorationCollection(TextDecorations.Strikethrough.Concat(TextDecorations.Underline));
			if(underline)
				return TextDecorations.Underline;
			if(strikeout)
				return TextDecorations.Strikethrough;
			return null;
		}
		public static System.Windows.Media.FontFamily FontToFontFamily(this Font font)
		{
			// Carries only the family name. Size, weight and style go through the other helpers.
			return new System.Windows.Media.FontFamily(font.FontFamily.Name);
		}
		public static double FontSizeInPointsToPixels(float sizeInPoints)
		{
			// 12 points give 12 * 96 / 72 = 16 pixels.
			return sizeInPoints * 96.0f / 72.0f;
		}
		public static float FontSizeInPixelsToPoints(double sizeInPixels)
		{
			// Inverse of the above: 16 pixels give 12 points. The value is narrowed to float
			// before scaling.
			return (float)sizeInPixels * 72.0f / 96.0f;
		}
		/// <summary>
		/// Sets or clears a single flag and leaves the other bits of the base style intact. For
		/// example, base Bold|Italic with flag Italic and state false gives Bold.
		/// </summary>
		public static FontStyle ConvertToFontStyle(bool fontStyleFlagState, FontStyle fontStyleFlag, FontStyle baseFontStyle) {
			FontStyle retStyle = baseFontStyle;
			if(fontStyleFlagState)
				retStyle |= fontStyleFlag;
			else
				retStyle &= ~fontStyleFlag;
			return retStyle;
		}
	}
}
