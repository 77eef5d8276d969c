using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// Converts between report units (a value at the report's dpi) and surface units (WPF units,
    /// 96 per inch). A length L at dpi D is L * 96 / D on the surface. The dpi is taken as double so
    /// binders that keep it as double and items that keep it as float both pass it.
    /// </summary>
    public static class BoundsConverter {
        const double SurfaceDpi = 96d;
        public static double ToDouble(this float value, double dpi) { return value * SurfaceDpi / dpi; }
        public static double ToDouble(this int value, double dpi) { return value * SurfaceDpi / dpi; }
        public static float ToFloat(this double value, double dpi) { return (float)(value * dpi / SurfaceDpi); }
        public static int ToInt(this double value, double dpi) { return (int)Math.Round(value * dpi / SurfaceDpi); }
        public static System.Windows.Size ToSize(this SizeF size, double dpi) { return new System.Windows.Size(Math.Max(0, ToDouble(size.Width, dpi)), Math.Max(0, ToDouble(size.Height, dpi))); }
        public static SizeF ToSizeF(this System.Windows.Size size, double dpi) { return new SizeF(ToFloat(size.Width, dpi), ToFloat(size.Height, dpi)); }
        public static System.Windows.Point ToPoint(this PointF point, double dpi) { return new System.Windows.Point(ToDouble(point.X, dpi), ToDouble(point.Y, dpi)); }
        public static System.Windows.Point ToPoint(this PointFloat point, double dpi) { return new System.Windows.Point(ToDouble(point.X, dpi), ToDouble(point.Y, dpi)); }
        public static PointFloat ToPointFloat(this System.Windows.Point point, double dpi) { return new PointFloat(ToFloat(point.X, dpi), ToFloat(point.Y, dpi)); }
        public static Thickness ToThickness(this Margins margins, double dpi) {
            return new Thickness(ToDouble(margins.Left, dpi), ToDouble(margins.Top, dpi), ToDouble(margins.Right, dpi), ToDouble(margins.Bottom, dpi));
        }
        public static Margins ToMargins(this Thickness thickness, double dpi) {
            return new Margins(ToInt(thickness.Left, dpi), ToInt(thickness.Right, dpi), ToInt(thickness.Top, dpi), ToInt(thickness.Bottom, dpi));
        }
    }
}
