/*
 * Maps a report measurement unit to a diagram measure unit, reusing the built-in millimeter unit
 * and building trimmed inch and pixel units once in static fields.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class ReportUnitExtensions {
        /// <summary>
        /// TakeWhile keeps steps from the start up to the first with ZoomLevel above 1.0, so for
        /// levels 0.5, 1.0 and 2.0 only 0.5 and 1.0 remain.
        /// </summary>
        static readonly MeasureUnit inches = new MeasureUnit(MeasureUnits.Inches.Dpi, MeasureUnits.Inches.Multiplier, MeasureUnits.Inches.Name, MeasureUnits.Inches.StepsData.TakeWhile(x => x.ZoomLevel <= 1.0).ToArray());
        static readonly MeasureUnit pixels = new MeasureUnit(MeasureUnits.Pixels.Dpi, MeasureUnits.Pixels.Multiplier, MeasureUnits.Pixels.Name, MeasureUnits.Pixels.StepsData.TakeWhile(x => x.ZoomLevel <= 1.0).ToArray());

        public static MeasureUnit ToMeasureUnit(this ReportUnit unit) {
            switch(unit) {
                case ReportUnit.HundredthsOfAnInch:
                    return inches;
                case ReportUnit.TenthsOfAMillimeter:
                    return MeasureUnits.Millimeters;
                // Any unit other than the two named ones maps to the trimmed pixel unit.
                default:
                    return pixels;
            }
        }
    }
}
