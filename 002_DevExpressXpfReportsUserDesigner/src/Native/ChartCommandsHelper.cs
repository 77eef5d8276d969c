/*
 * Editing commands for charts on the report designer's diagram surface: changing the view type of
 * selected charts, adding and removing series, and adding and removing annotations. Each edit
 * selects the owning chart or element with SelectItem, reads the matching Series or Annotations
 * collection from SelectionModel, opens it with BeginEdit, changes editor.Model and calls Commit.
 * It then moves the selection to the affected item. Selecting must come before
 * GetPropertyValueCore, because the collection is read from whatever is currently selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ChartCommandsHelper {
		/// <summary>
		/// Every selected item must be a chart, because Cast throws on the first one that is not.
		/// All charts are changed inside the one transaction that UndoManager.Execute hands out.
		/// </summary>
		public static void SetChartType(XRDiagramControl diagram, ViewType viewType) {
			diagram.UndoManager.Execute(
				transaction => {
					foreach(var chart in diagram.SelectedItems.Cast<XRChartDiagramItem>()) {
						// Only series whose XRObject is not IsAutoCreated are passed on, so
						// auto-created series are left out of the view change.
						var seriesItems = chart.Elements.OfType<ChartSeriesDiagramItem>().Where(x => !x.XRObject.IsAutoCreated).ToList();
						ChangeSeriesViewHelper.ChangeSeriesTemplateForAllSeries(transaction, chart, seriesItems, viewType);
					}
				},
				true
			);
		}

		public static void CreateSeries(this XRDiagramControl diagram, ViewType viewType) {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			var rootItem = diagram.RootItem;
			var selectedItems = rootItem.Diagram.SelectedItems;
			// Resolves the chart from the selected model, which may be the chart or one of its
			// elements; with no selected model this yields null and nothing is created.
			var chartItem = (rootItem.SelectedModel as IDiagramItem)
				.Return(x => XRChartElementHelper.GetChartDiagramItem(x), () => null);
			if(chartItem == null)
				return;
			diagram.SelectItem(chartItem, ModifySelectionMode.New);
			var collection = diagram.SelectionModel.GetPropertyValueCore((XRChart x) => x.Series) as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
			if(collection == null)
				return;
			var editor = collection.BeginEdit();
			// The Name comes from GenerateName on the chart's Series collection and replaces the
			// empty string given to the constructor.
			var series = new Series(string.Empty, viewType) { Name = chartItem.XRObject.Series.GenerateName() };
			var newSeries = chartItem.ItemFactory(series);
			editor.Model.Add(newSeries);
			// When the chart counts exactly one visible series at this point, the chart's Diagram
			// item is added in the same edit. RemoveSeries reverses this by dropping the diagram
			// when the last visible series goes.
			if(chartItem.XRObject.Series.Count(x => x.Visible) == 1)
				editor.Model.Add(chartItem.ItemFactory(chartItem.XRObject.Diagram));
			editor.Commit();
			diagram.SelectItem(newSeries, ModifySelectionMode.New);
		}

		public static bool CanCreateSeries(this XRDiagramControl diagram) {
			return CanEditElements(diagram);
		}
		/// <summary>
		/// Returns true only when exactly one item is selected and it is the chart or one of its
		/// elements; zero or several selected items give false.
		/// </summary>
		public static bool CanEditElements(this XRDiagramControl diagram) {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			var items = diagram.SelectedItems;
			if(items.Count != 1)
				return false;
			var selectedItem = items.Single();
			return selectedItem is XRChartDiagramItem || selectedItem is XRChartElementDiagramItem;
		}
		public static void RemoveSeries(this XRDiagramControl diagram, ChartSeriesDiagramItem selectedSeries) {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			GuardHelper.ArgumentNotNull(selectedSeries, "selectedSeries");
			var chartItem = XRChartElementHelper.GetChartDiagramItem(selectedSeries);
			if(chartItem == null)
				return;
			var chart = chartItem.XRObject;
			var series = selectedSeries.XRObject;
			diagram.SelectItem(chartItem, ModifySelectionMode.New);
			var collection = diagram.SelectionModel.GetPropertyValueCore((XRChart x) => x.Series);
			var seriesCollection = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)collection;
			var count = chart.Series.Count;
			var editor = seriesCollection.BeginEdit();
			var model = editor.Model;
			// A Diagram model is dropped only when the series being removed is the chart's sole
			// visible one, and the break limits this to the last such model in the list.
			if(chartItem.XRObject.Series.Count(x => x.Visible) == 1 && series.Visible) {
				// Remove diagram models
				for(int i = model.Count - 1; i >= 0; i--) {
					if(model[i].GetUnderlyingItem().XRObject is DevExpress.XtraCharts.Diagram) {
						model.RemoveAt(i);
						break;
					}
				}
			}
			var itemToRemove = chartItem.ItemFactory(series);
			// Matching uses ==, so a model is removed only when its underlying item is the same
			// instance that ItemFactory returns for this series. Walking backwards keeps RemoveAt
			// from shifting entries that have not been checked yet.
			for(int i = model.Count - 1; i >= 0; i--) {
				if(model[i].GetUnderlyingItem() == itemToRemove)
					model.RemoveAt(i);
			}
			editor.Commit();
			diagram.SelectItem(chartItem, ModifySelectionMode.New);
		}
		/// <summary>
		/// Exactly one item must be selected and it must be of type T, so the caller chooses which
		/// kind of chart element may be removed.
		/// </summary>
		public static bool CanRemoveChartElement<T>(this XRDiagramControl diagram) where T : XRChartElementDiagramItem {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			var items = diagram.SelectedItems;
			if(items.Count != 1)
				return false;
			var selectedItem = items.Single();
			return selectedItem is T;
		}


		public static void CreateChartImageAnnotation(this XRDiagramControl control) {
			CreateChartAnnotation(control, new ImageAnnotation());
		}
		public static void CreateChartTextAnnotation(this XRDiagramControl control) {
			CreateChartAnnotation(control, new TextAnnotation());
		}
		public static bool CanCreateChartAnnotation(this XRDiagramControl control) {
			return CanEditElements(control);
		}
		static void CreateChartAnnotation(XRDiagramControl diagram, Annotation annotation) {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			var rootItem = diagram.RootItem;
			var selection = rootItem.Diagram.SelectedItems;

			if(selection.Count != 1)
				return;
			var selectedItem = selection.Single();
			var chartItem = (rootItem.SelectedModel as IDiagramItem)
				.Return(x => XRChartElementHelper.GetChartDiagramItem(x), () => null);
			if(chartItem == null)
				return;

			CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> collectionModel;

			DiagramItem annotatedItem;
			// Picks the owner and its Annotations collection; a null collection means no owner
			// matched, and nothing is added.
			EnsureAnnotatedComponent(diagram, selectedItem, out annotatedItem, out collectionModel);
			if(collectionModel == null)
				return;
			var editor = collectionModel.BeginEdit();
			var newAnnotation = annotation;
			newAnnotation.Name = chartItem.XRObject.AnnotationRepository.GenerateName();
			var item = chartItem.ItemFactory(newAnnotation);
			editor.Model.Add(item);

			editor.Commit();
			diagram.SelectItem(item, ModifySelectionMode.New);
		}

		public static void RemoveChartAnnotation(this XRDiagramControl diagram, AnnotationDiagramItem annotationItem) {
			GuardHelper.ArgumentNotNull(diagram, "diagram");
			GuardHelper.ArgumentNotNull(annotationItem, "annotationItem");
			var chartItem = XRChartElementHelper.GetChartDiagramItem(annotationItem);
			if(chartItem == null)
				return;
			var chart = chartItem.XRObject;
			var annotation = annotationItem.XRObject;
			CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> collectionModel;
			// The owner is found from the annotation item, then passed through
			// EnsureAnnotatedComponent. That call reselects the owner, swapping an XY diagram for
			// its default pane, so its Annotations collection can be read.
			var annotatedItem = XRChartElementHelper.GetAnnotationDiagramItemOwner(annotationItem);
			EnsureAnnotatedComponent(diagram, annotatedItem, out annotatedItem, out collectionModel);
			if(collectionModel == null)
				return;
			var count = chart.Series.Count;
			var editor = collectionModel.BeginEdit();
			var model = editor.Model;
			var itemToRemove = chartItem.ItemFactory(annotation);
			for(int i = model.Count - 1; i >= 0; i--) {
				if(model[i].GetUnderlyingItem() == itemToRemove)
					model.RemoveAt(i);
			}
			editor.Commit();
			diagram.SelectItem(annotatedItem, ModifySelectionMode.New);
		}


		/// <summary>
		/// Owners are checked from the most specific to the least. An XY diagram maps to its
		/// default pane, a pane or a series point is used as it is, and otherwise the chart is
		/// used. The chart comes last, so an element owner wins even when chartItem is found. Each
		/// branch selects the owner before reading Annotations, and both outputs are null when
		/// nothing matches.
		/// </summary>
		internal static void EnsureAnnotatedComponent(this XRDiagramControl diagram, DiagramItem selectedItem, out DiagramItem annotatedItem, out CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> collectionModel) {
			var chartItem = XRChartElementHelper.GetChartDiagramItem(selectedItem);

			if(selectedItem is ChartXYDiagramDiagramItem) {
				var defaultPane = ((XYDiagram2D)((ChartXYDiagramDiagramItem)selectedItem).XRObject).DefaultPane;
				annotatedItem = chartItem.Factory.GetModel(defaultPane);
				diagram.SelectItem(annotatedItem, ModifySelectionMode.New);
				collectionModel = diagram.SelectionModel.GetPropertyValueCore((XYDiagramPaneBase x) => x.Annotations) as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
				return;
			}
			if(selectedItem is ChartXYDiagramPaneDiagramItem) {
				annotatedItem = selectedItem;
				diagram.SelectItem(annotatedItem, ModifySelectionMode.New);
				collectionModel = diagram.SelectionModel.GetPropertyValueCore((XYDiagramPaneBase x) => x.Annotations) as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
				return;
			}
			if(selectedItem is ChartSeriesPointDiagramItem) {
				annotatedItem = selectedItem;
				diagram.SelectItem(annotatedItem, ModifySelectionMode.New);
				collectionModel = diagram.SelectionModel.GetPropertyValueCore((SeriesPoint x) => x.Annotations) as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
				return;
			}
			if(chartItem != null) {
				annotatedItem = chartItem;
				diagram.SelectItem(annotatedItem, ModifySelectionMode.New);
				collectionModel = diagram.SelectionModel.GetPropertyValueCore((XRChart x) => x.Annotations) as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
				return;
			}

			annotatedItem = null;
			collectionModel = null;
		}
	}
}
