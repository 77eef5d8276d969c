/*
 * Property descriptors for chart diagram items that write a chart data property through the
 * underlying XRChart and then rebuild the diagram's child items to match. Subclasses supply
 * Convert for reads and ConvertBack for writes; the data source descriptor passes values through
 * unchanged. A set removes the items of auto-created series, applies the value and calls EndInit
 * on the chart. It then swaps the diagram child item if the chart's Diagram object changed,
 * re-adds items for the chart's current auto-created series, and finishes with one Reset of the
 * item collection.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    abstract class ChartDataPropertyDescriptor : ProxyPropertyDescriptor.ProxyPropertyDescriptorCore<XRChartDiagramItem> {
        public ChartDataPropertyDescriptor(PropertyDescriptor descriptor) : base(descriptor, x => x.XRObject) { }
        protected abstract object Convert(object component, object value);
        protected abstract object ConvertBack(object component, object value);
        public override object GetValue(object component) {
            return Convert(component, base.GetValue(component));
        }
        public override void SetValue(object component, object value) {
            XRChartDiagramItem diagramItem = (XRChartDiagramItem)component;
            ICollectionWithStorage items = (ICollectionWithStorage)diagramItem.Elements;
            // The list is captured before the value is set, so the items removed are those of the
            // series that exist now; the loop after the set adds items for whatever auto-created
            // series exist then.
            var autoSeries = diagramItem.XRObject.Series.Cast<Series>()
                .Where(x => x.IsAutoCreated).ToList();
            // The series collection is blocked and notifications are off so the intermediate
            // removals and inserts are not reported one by one. Both are restored at the end,
            // followed by a single Reset.
            diagramItem.SeriesCollection.IsBlocked = true;
            items.AllowNotifications = false;
            foreach(Series series in autoSeries) {
                diagramItem.Items.Remove(diagramItem.ItemFactory(series));
            }
            DevExpress.XtraCharts.Diagram oldDiagram = diagramItem.XRObject.Diagram;
            base.SetValue(component, ConvertBack(component, value));
            diagramItem.XRObject.EndInit();
            DevExpress.XtraCharts.Diagram newDiagram = diagramItem.XRObject.Diagram;
            if(newDiagram != oldDiagram) {
                var freezer = diagramItem.DiagramFreezer;
                // UseFakeDiagram is on only while the old diagram's item is removed. Freeze is
                // called before the new diagram's item is inserted at the end of Elements; a null
                // new diagram gets no item.
                freezer.UseFakeDiagram = true;
                oldDiagram.Do(x => diagramItem.Items.Remove(diagramItem.ItemFactory(x)));
                freezer.UseFakeDiagram = false;
                if(newDiagram != null) {
                    freezer.Freeze();
                    diagramItem.Items.Insert(diagramItem.Elements.Count, diagramItem.ItemFactory(newDiagram));
                }
            }
            for(int i = 0; i < diagramItem.XRObject.Series.Count; i++) {
                Series series = diagramItem.XRObject.Series[i];
                if(series.IsAutoCreated) {
                    diagramItem.Items.Add(diagramItem.ItemFactory(series));
                }
            }
            diagramItem.SeriesCollection.IsBlocked = false;
            items.AllowNotifications = true;
            items.Reset();
        }
    }
    class ChartDataSourcePropertyDescriptor : ChartDataPropertyDescriptor {
        public ChartDataSourcePropertyDescriptor() :
            base(PropertyDescriptorHelper.GetProperty<XRChart, object>(x => x.DataSource)) { }
        protected override object Convert(object component, object value) {
            return value;
        }
        protected override object ConvertBack(object component, object value) {
            return value;
        }
    }
}
