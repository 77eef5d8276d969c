/*
 * Singleton comparer that orders report controls by their left edge (LeftF), left to right; the
 * private constructor keeps Instance the only object.
 */
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    class HorizontalControlComparer : IComparer<XRControl> {
        public static readonly IComparer<XRControl> Instance = new HorizontalControlComparer();
        HorizontalControlComparer() {
        }
        int IComparer<XRControl>.Compare(XRControl x, XRControl y) {
            return Comparer.Default.Compare(x.LeftF, y.LeftF);
        }
    }
}
