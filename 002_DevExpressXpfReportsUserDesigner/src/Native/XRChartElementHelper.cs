/*
 * Helpers for chart diagram items: finding the owner of an annotation from its anchor point,
 * finding the enclosing chart item by walking up through parents, and deep-copying an XRChart by
 * serializing it to XML and reading it back.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.IO;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.XtraReports.Serialization;
    using DevExpress.XtraReports.UI;
    static class XRChartElementHelper {
        internal static DiagramItem GetAnnotationDiagramItemOwner(this AnnotationDiagramItem annotationDiagramItem) {
            var chartDiagramItem = annotationDiagramItem.Chart;
            var annotationOwner = GetAnnotationOwner(annotationDiagramItem.XRObject);
            // A chart-anchored annotation maps back to the chart item itself; a pane or series
            // point owner gets its item from the chart's ItemFactory.
            return annotationOwner is XRChart ? chartDiagramItem : chartDiagramItem.ItemFactory((ChartElement)annotationOwner);
        }
        /// <summary>
        /// The owner depends on the anchor point type: the containing XRChart for a chart anchor,
        /// the pane for a pane anchor, and the series point for a series point anchor. Any other
        /// anchor type throws InvalidOperationException.
        /// </summary>
        internal static object GetAnnotationOwner(Annotation annotation) {
            var anchorPoint = annotation.AnchorPoint;
            if(anchorPoint is ChartAnchorPoint)
                return (XRChart)CommonUtils.FindChartContainer(anchorPoint);
            if(anchorPoint is PaneAnchorPoint)
                return ((PaneAnchorPoint)anchorPoint).Pane;
            if(anchorPoint is SeriesPointAnchorPoint)
                return ((SeriesPointAnchorPoint)anchorPoint).SeriesPoint;
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Recurses through ParentItem until it meets an XRChartDiagramItem; returns null when it
        /// reaches the top without finding one.
        /// </summary>
        internal static XRChartDiagramItem GetChartDiagramItem(this IDiagramItem diagramItem) { return diagramItem == null ? null : (diagramItem as XRChartDiagramItem) ?? GetChartDiagramItem(diagramItem.ParentItem()); }
        internal static XRChart CloneXRChart(XRChart xrChart) {
            var serializer = new XRControlXmlSerializer();
            var rootObject = new RootXmlObject(new[] { xrChart });
            // The source chart is put in fake design mode before serializing, and the clone is put
            // in the same mode after it is read back.
            xrChart.EnableFakeDesignMode = true;
            var targetRootObject = new RootXmlObject();
            XRChart clonedXRChart;
            using(var stream = new MemoryStream()) {
                serializer.SerializeRootObject(rootObject, stream);
                stream.Position = 0;
                rootObject = new RootXmlObject();
                // Reads the stream into a fresh root whose Controls must hold exactly one control;
                // Single throws otherwise.
                serializer.DeserializeObject(targetRootObject, stream, String.Empty);
            }
            clonedXRChart = (XRChart)targetRootObject.Controls.Single();
            // Detaches the clone from any parent that deserialization gave it.
            clonedXRChart.Parent = null;
            clonedXRChart.EnableFakeDesignMode = true;
            // After the XML round trip, the chart's settings are also copied from the source with
            // Assign.
            clonedXRChart.Chart.Assign(xrChart.Chart);
            return clonedXRChart;
        }
    }
}
