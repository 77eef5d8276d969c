/*
 * Wraps a chart annotation as a diagram item. Cloning copies the annotation and passes the copy to
 * the chart's item factory, so the result is a new diagram item rather than a bare annotation. The
 * property grid gets the base properties plus the anchor point and shape position.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.XtraCharts;
    [StoreAsCloneable]
    public class AnnotationDiagramItem : SimpleXRChartElementDiagramItem, ICloneable {
        public new Annotation XRObject { get { return (Annotation)base.XRObject; } }
        #region ICloneable
        object ICloneable.Clone() {
            return Chart.ItemFactory((ChartElement)XRObject.Clone());
        }
        #endregion
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .Concat(XRDiagramItemProperties.AnchorPointProperty.Yield())
                .Concat(XRDiagramItemProperties.ShapePositionProperty.Yield());
        }
    }
}
