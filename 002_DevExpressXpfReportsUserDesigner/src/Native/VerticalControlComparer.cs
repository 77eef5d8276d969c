/*
 * Orders report controls by their top coordinate, upper first, through one shared instance;
 * controls with equal tops compare as 0.
 */
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    class VerticalControlComparer : IComparer<XRControl>
    {
        private VerticalControlComparer()
        { }

        public static readonly IComparer<XRControl> Instance = new VerticalControlComparer();

        #region IComparer<XRControl> Members

        int IComparer<XRControl>.Compare(XRControl x, XRControl y)
        {
            return Comparer.Default.Compare(x.TopF, y.TopF);
        }

        #endregion
    }
}
