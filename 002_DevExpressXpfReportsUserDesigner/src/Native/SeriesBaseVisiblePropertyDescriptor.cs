/*
 * Toggles the Visible flag of a chart series or series template and keeps the chart's diagram
 * items in step with the change. The old diagram object is captured first. Items for auto-created
 * series are then removed while the series collection is blocked and notifications are off. The
 * value is written inside BeginInit/EndInit, and the chart's own diagram item is added when the
 * first series becomes visible or removed when the last one is hidden. Finally a replaced diagram
 * is swapped in place, auto-created series get fresh items and the collection is reset.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesBaseVisiblePropertyDescriptor : ProxyPropertyDescriptorCore<ChartSeriesBaseDiagramItem> {
		public SeriesBaseVisiblePropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty<SeriesBase, bool>(x => x.Visible), x => x.XRObject) {
		}
		public override void SetValue(object component, object value) {
			var selectedSeriesBase = (ChartSeriesBaseDiagramItem)component;
			var xrSeriesBase = (SeriesBase)((PropertyDescriptorWrapper)this).GetRealComponent(component);
			bool newVisibleValue = (bool)value;
			// Returning early when the value is unchanged skips the whole remove-and-rebuild of
			// items below.
			if(xrSeriesBase.Visible == newVisibleValue)
				return;
			var chart = selectedSeriesBase.Chart;
			// The diagram is read before the change so it can be compared with the one read after
			// it.
			var diagram = chart.XRObject.Diagram;
			var collectionWithStoreage = (ICollectionWithStorage)chart.Elements;
			// The list is made before any change, so the same series that lose their items here
			// can be found again.
			var autoCreatedSeries = chart.XRObject.Series.Cast<Series>().Where(x => x.IsAutoCreated).ToList();
			// Blocking and turning notifications off keep the removals and additions below from
			// each raising updates; both are undone at the end.
			chart.SeriesCollection.IsBlocked = true;
			collectionWithStoreage.AllowNotifications = false;
			foreach(var s in autoCreatedSeries)
				chart.Items.Remove(chart.ItemFactory(s));
			if(newVisibleValue) {
				chart.XRObject.BeginInit();
				base.SetValue(component, value);
				chart.XRObject.EndInit();
				// Checked after the value is written. Example: no auto-created series, A and B
				// both hidden, A set to true gives one visible series, A, so the diagram is frozen
				// and its item added.
				if((!chart.XRObject.Series.Cast<Series>().Any(x => x.IsAutoCreated) && (chart.XRObject.Series.Cast<Series>().Count(x => x.Visible && !x.IsAutoCreated) == 1 && xrSeriesBase.Visible)) 
					|| (chart.XRObject.Series.Cast<Series>().Where(x => x.Visible).All(x => x.IsAutoCreated) && xrSeriesBase == chart.XRObject.SeriesTemplate)) {
					var disgramForConverter = chart.XRObject.Diagram;
					chart.DiagramFreezer.Freeze();
					chart.NestedItems.Add(chart.ItemFactory(disgramForConverter));
				}
			} else {
				// Checked before the value is written, so xrSeriesBase.Visible is still true here
				// and the match means it is the last visible series.
				if(!chart.XRObject.Series.Cast<Series>().Any(x => x.IsAutoCreated) && (chart.XRObject.Series.Cast<Series>().Count(x => x.Visible) == 1 && xrSeriesBase.Visible)
					|| (chart.XRObject.Series.Cast<Series>().Where(x => x.Visible).All(x => x.IsAutoCreated) && xrSeriesBase == chart.XRObject.SeriesTemplate)) {
					var diagramForConverter = chart.XRObject.Diagram;
					chart.NestedItems.Remove(chart.ItemFactory(diagramForConverter));
					chart.DiagramFreezer.Unfreeze();
				}
				chart.XRObject.BeginInit();
				base.SetValue(component, value);
				chart.XRObject.EndInit();
			}
			var newDiagram = chart.XRObject.Diagram;
			if(diagram != null && newDiagram != null && diagram != newDiagram) {
				// The new diagram's item goes in at the old one's index, so the order of nested
				// items is kept.
				int chartDiagramIndexInCollection = chart.ItemFactory(diagram).GetIndexInOwnerCollection();
				chart.NestedItems.RemoveAt(chartDiagramIndexInCollection);
				chart.NestedItems.Insert(chartDiagramIndexInCollection, chart.ItemFactory(newDiagram));
			}
			for(int i = 0; i < chart.XRObject.Series.Count; i++) {
				var s = chart.XRObject.Series[i];
				if(s.IsAutoCreated)
					chart.Items.Add(chart.ItemFactory(s));
			}
			chart.SeriesCollection.IsBlocked = false;
			collectionWithStoreage.AllowNotifications = true;
			// Reset runs only after notifications are back on, so listeners get one full refresh.
			collectionWithStoreage.Reset();
		}
	}
}
