/*
 * Makes a simple-diagram series view a diagram container whose only children are its titles,
 * adapted into a ChartElement list.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Collections.Generic;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraCharts;
    public class ChartSimpleDiagramSeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
        public new SimpleDiagramSeriesViewBase XRObject { get { return (SimpleDiagramSeriesViewBase)base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var innerElements = ListAdapter<ChartElement>.FromObjectList(XRObject.Titles);
            return innerElements;
        }
    }
}
