/*
 * Builds the list of chart elements shown for an XY diagram by putting axis entries in front of
 * whatever the base diagram item supplies. The code nests the lists so that the secondary axes
 * come first, then the primary X and Y axes, and then the base elements. The primary axes are read
 * through getters each time they are accessed. The secondary axes come straight from the diagram's
 * collections.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraCharts;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartXYDiagramDiagramItem : ChartXYDiagram2DDiagramItem {
        internal override IList<ChartElement> CreateElements() {
            var elements = base.CreateElements();
            // Each primary axis is a single object wrapped as a list, and its setter throws
            // NotSupportedException. As a result, the combined list cannot replace the chart's
            // AxisX or AxisY.
            var axises = ListAdapter<Axis>.FromTwoLists(ListAdapter<AxisX>.FromObject(() => XRObject.AxisX, _ => { throw new NotSupportedException(); }),
                ListAdapter<AxisY>.FromObject(() => XRObject.AxisY, _ => { throw new NotSupportedException(); }));
            elements = ListAdapter<ChartElement>.FromTwoLists(axises, elements);
            // Unlike the primary axes, the secondary axes are adapted from the diagram's own
            // SecondaryAxesX and SecondaryAxesY collections.
            axises = ListAdapter<Axis>.FromTwoLists(ListAdapter<SecondaryAxisX>.FromObjectList(XRObject.SecondaryAxesX),
                ListAdapter<SecondaryAxisY>.FromObjectList(XRObject.SecondaryAxesY));
            elements = ListAdapter<ChartElement>.FromTwoLists(axises, elements);
            return elements;
        }
        /// <summary>
        /// Narrows the base object to XYDiagram; the cast throws InvalidCastException if the item
        /// wraps a different diagram type.
        /// </summary>
        public new XYDiagram XRObject { get { return (XYDiagram)base.XRObject; } }
    }
}
