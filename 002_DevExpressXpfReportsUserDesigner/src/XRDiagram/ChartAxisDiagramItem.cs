/*
 * Extends the 2D axis container so an axis also lists its scale breaks. CreateElements takes the
 * constant-line and strip list built by the base and combines the scale breaks with it.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Collections.Generic;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraCharts;
    public class ChartAxisDiagramItem<T> : ChartAxis2DDiagramItem<T> where T : Axis {
        public new T XRObject { get { return base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var axis2DItems = base.CreateElements();
            var scaleBreaks = ListAdapter<ScaleBreak>.FromObjectList(XRObject.ScaleBreaks);
            axis2DItems = ListAdapter<ChartElement>.FromTwoLists(scaleBreaks, axis2DItems, null);
            return axis2DItems;
        }
    }
}
