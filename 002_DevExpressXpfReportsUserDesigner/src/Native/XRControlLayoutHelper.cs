/*
 * Layout arithmetic for the report designer: averaging values, checking that a bottom edge fits
 * inside a band, and computing how far a selection must move to be centered in the primary
 * control's parent.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraPrinting.Native;
    using DevExpress.XtraReports.UI;
    using ContentAlignment = DevExpress.XtraReports.UI.ContentAlignment;
    static class XRControlLayoutHelper {
        internal static float CalculateAverageValue(float[] values) {
            // An empty array returns 0 instead of the NaN that 0/0 would give.
            if(values.Length == 0) return 0;
            float res = 0;
            for(int i = 0; i < values.Length; i++) res += values[i];
            return res / values.Length;
        }
        /// <summary>
        /// A missing band sets no limit; otherwise bottom may equal the band height but not exceed
        /// it.
        /// </summary>
        internal static bool CanChangeBandHeight(Band band, float bottom) { return band == null || bottom <= band.HeightF; }
        internal static PointF GetCenterOffset(XRControl primaryControl, IEnumerable<XRControl> selectedControls) {
            var controlUnion = GetUnionRectangle(selectedControls);
            var parentRect = GetComponentRectangle(primaryControl.Parent);
            // Only the parent's size is used: its location is reset so the union is centered in a
            // rectangle that starts at the origin.
            parentRect.Location = Point.Empty;
            var alignedRect = RectHelper.AlignRectangleF(controlUnion, parentRect, ContentAlignment.MiddleCenter);
            // Cross-band controls move only horizontally. Example: a union at X 10 and 20 wide, in
            // a parent 100 wide, centers at X 40, which gives an offset of 30.
            if(primaryControl is XRCrossBandControl)
                return new PointF(alignedRect.Left - controlUnion.Left, 0);
            else
                return new PointF(alignedRect.Left - controlUnion.Left, alignedRect.Top - controlUnion.Top);
        }
        static RectangleF GetComponentRectangle(XRControl control) {
            var band = control as Band;
            if(band != null) return band.GetClientRectangle();
            // A null control gives an empty rectangle.
            return control.Return(x => x.BoundsF, () => RectangleF.Empty);
        }
        static RectangleF GetUnionRectangle(IEnumerable<XRControl> controls) {
            RectangleF unionRectangle = Rectangle.Empty;
            foreach(var control in controls) {
                // Any union that is still empty is replaced by the current control's bounds, so
                // zero-size bounds seen first are dropped, and no controls gives an empty
                // rectangle.
                if(unionRectangle.IsEmpty)
                    unionRectangle = control.BoundsF;
                else
                    unionRectangle = RectangleF.Union(unionRectangle, control.BoundsF);
            }
            return unionRectangle;
        }
    }
}
