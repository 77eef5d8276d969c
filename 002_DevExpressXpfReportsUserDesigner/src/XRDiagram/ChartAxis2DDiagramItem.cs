/*
 * Makes a 2D axis a diagram container whose children are its constant lines and its strips.
 * CreateElements adapts each collection into a typed list and combines the two into one
 * ChartElement list.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Collections.Generic;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraCharts;
    public class ChartAxis2DDiagramItem<T> : XRChartElementDiagramContainer where T : Axis2D {
        public new T XRObject {
            get { return (T)base.XRObject; }
        }
        internal override IList<ChartElement> CreateElements() {
            var constantLines = ListAdapter<ConstantLine>.FromObjectList(XRObject.ConstantLines);
            var strips = ListAdapter<Strip>.FromObjectList(XRObject.Strips);
            var innerElements = ListAdapter<ChartElement>.FromTwoLists(constantLines, strips, null);
            return innerElements;
        }
    }
}
