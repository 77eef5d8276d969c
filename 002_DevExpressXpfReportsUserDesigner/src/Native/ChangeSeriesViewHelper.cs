/*
 * Swaps the view of a chart series for a view of another type inside an undoable transaction, and
 * keeps the designer's diagram items in step with the chart model. ChangeSeriesView builds the new
 * view and copies the current view's settings into it. It then stores the new view as a restorable
 * snapshot and passes SetProperty to the transaction as both the forward and the backward action.
 * Each SetProperty run installs the snapshot it was given, snapshots the view it replaced along
 * with the current item indices, and returns those as the state for the opposite direction, so
 * redo and undo alternate between the two snapshots. ChangeSeriesTemplateForAllSeries applies the
 * same change to each given series and then to the chart's series template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class ChangeSeriesViewHelper {
        /// <summary>
        /// Holds what one direction of the swap needs. The finder locates the series item again
        /// after other edits, Property is the property to set, Map holds the item indices to
        /// restore afterwards, and NewView yields the view item to install.
        /// </summary>
        sealed class SetPropertyState {
            public readonly DiagramItemFinder ComponentFinder;
            public readonly PropertyDescriptor Property;
            public readonly IDictionary<DiagramItemFinderPath, IList<int>> Map;
            public readonly Func<DiagramItem> NewView;
            public SetPropertyState(DiagramItemFinder componentFinder, PropertyDescriptor property, IDictionary<DiagramItemFinderPath, IList<int>> map, Func<DiagramItem> newView) {
                ComponentFinder = componentFinder;
                Property = property;
                Map = map;
                NewView = newView;
            }
        }
        public static void ChangeSeriesView(ITransaction transaction, ChartSeriesBaseDiagramItem chartSeriesBaseDiagramItem, PropertyDescriptor property, ViewType viewType) {
            XRChartDiagramItem chartDiagramItem = chartSeriesBaseDiagramItem.Chart;
            DiagramItem oldDiagramView = chartDiagramItem.ItemFactory(chartSeriesBaseDiagramItem.XRObject.View);
            SeriesViewBase newView = SeriesViewFactory.CreateInstance(viewType);
            CommonUtils.CopySettings(newView, chartSeriesBaseDiagramItem.XRObject.View);
            // A stored snapshot of the new view item is what SetProperty installs, rather than the
            // newView object itself.
            var storedNewView = chartDiagramItem.ItemFactory(newView).Controller.CustomStore();
            // Map is null here, so the first run restores no indices; every later run gets the
            // indices that the previous opposite run stored.
            transaction.Execute(new SetPropertyState(chartSeriesBaseDiagramItem.GetFinder(), property, null, () => (DiagramItem)storedNewView()), SetProperty, SetProperty, null);
        }
        public static void ChangeSeriesTemplateForAllSeries(ITransaction transaction, XRChartDiagramItem chartDiagramItem, IEnumerable<DiagramItem> series, ViewType viewType) {
            foreach(var item in series) {
                ChangeSeriesView(transaction, (ChartSeriesBaseDiagramItem)item, XRDiagramItemProperties.SeriesViewProperty, viewType);
            }
            var seriesTempllateItem = (ChartSeriesBaseDiagramItem)chartDiagramItem.ItemFactory(chartDiagramItem.XRObject.SeriesTemplate);
            ChangeSeriesView(transaction, seriesTempllateItem, XRDiagramItemProperties.SeriesViewProperty, viewType);
        }
        /// <summary>
        /// Puts newItem's diagram item at the position oldItem's item held, inside a
        /// BeginInit/EndInit pair on the chart. If oldItem is null, nothing is removed and
        /// insertIndex stays items.Count, so the new item is appended. If newItem is null, the old
        /// item is only removed.
        /// </summary>
        static void ReplaceItems(IList<DiagramItem> items, XRChartDiagramItem chartDiagramItem, ChartElement oldItem, ChartElement newItem) {
            var chart = chartDiagramItem.XRObject;
            chart.BeginInit();
            var insertIndex = items.Count;
            // The index is assigned inside the lambda so that the insert below reuses the removed
            // item's position.
            oldItem.Do(x => items.RemoveAt(insertIndex = chartDiagramItem.ItemFactory(x).GetIndexInOwnerCollection()));
            newItem.Do(x => items.Insert(insertIndex, chartDiagramItem.ItemFactory(x)));
            chart.EndInit();
        }
        /// <summary>
        /// Replaces the view item, then the chart diagram item if it changed, then the label item,
        /// before setting the property. The returned state describes the reverse step.
        /// </summary>
        static SetPropertyState SetProperty(SetPropertyState state) {
            var series = (ChartSeriesBaseDiagramItem)state.ComponentFinder.FindItem();
            var oldView = state.Property.GetValue(series);
            var chartDiagramItem = series.Chart;
            var chart = chartDiagramItem.XRObject;
            var oldSeries = series.XRObject;
            var oldSeriesView = oldSeries.View;
            var oldDiagram = chart.Diagram;
            var oldSeriesLabel = oldSeries.Label;
            // The current view is snapshotted before anything changes, so the returned state can
            // put it back.
            var storedOldView = chartDiagramItem.ItemFactory(oldSeriesView).Controller.CustomStore();
            // Indices are captured before the swap so that the opposite step can restore the
            // current item order.
            var map = DiagramItemIndicesHelper.Store(chartDiagramItem);
            var newSeriesView = (SeriesViewBase)state.NewView().GetXRObject<SeriesViewBase>();
            ReplaceItems(series.NestedItems, chartDiagramItem, oldSeriesView, newSeriesView);
            // The diagram item is swapped in the chart's nested items only when the chart's
            // Diagram object is no longer the one captured above.
            if (oldDiagram != chartDiagramItem.XRObject.Diagram)
                ReplaceItems(chartDiagramItem.NestedItems, chartDiagramItem, oldDiagram, chart.Diagram);
            // oldSeries.Label is read again here, so a label that differs from the one captured
            // earlier takes its place in the nested items.
            ReplaceItems(series.NestedItems, chartDiagramItem, oldSeriesLabel, oldSeries.Label);
            state.Property.SetValue(series, newSeriesView);
            // Restores the indices that the previous opposite step recorded; on the first run Map
            // is null and nothing is restored.
            state.Map.Do(x => DiagramItemIndicesHelper.Restore(chartDiagramItem, x));
            return new SetPropertyState(state.ComponentFinder, state.Property, map, () => (DiagramItem)storedOldView());
        }
    }
}
