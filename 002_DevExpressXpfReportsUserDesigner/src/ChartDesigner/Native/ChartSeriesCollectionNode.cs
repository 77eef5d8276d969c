/*
 * Tree node for the chart's series collection, whose header shows the series count. Each series
 * gets a child node, except that all auto-created series share one ChartAutoCreatedSeriesNode.
 * Adding a series goes through a diagram collection editor over the Series value read from the
 * selection model. Lookups and insert positions send auto-created series to that shared node.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartSeriesCollectionNode : ChartCollectionNode<Series> {
		public static ChartSeriesCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartSeriesCollectionNode(parent));
		}
		protected ChartSeriesCollectionNode(ChartNode parent)
			: base(parent, parent.Component.Series) {
		}
		public override string Header {
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesCollection), ((SeriesCollection)Component).Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/SeriesCollection"); }
		}
		public override bool UseDefaultAddAction {
			get { return false; }
		}
		/// <summary>
		/// The chart item is selected first because GetEditableCollectionCore reads Series from the
		/// selection model. A null item gets a new series with the default view type, and a
		/// generated name is set before the diagram item is built.
		/// </summary>
		public override void Add(object item) {
			XRDiagram.SelectItem(ChartDiagramItem, ModifySelectionMode.ReplaceSelection);
			var collection = GetEditableCollection();
			var model = (CollectionModel<IDiagramItem, System.Collections.Generic.IList<DevExpress.Xpf.Diagram.DiagramItem>, DevExpress.Xpf.Diagram.DiagramItem>)collection;
			var editor = DiagramCollectionEditorHelper.BeginEdit(model, null);
			var series = (Series)item ?? CreateCollectionItem();
			GenerateName(series);
			var newItem = ChartDiagramItem.ItemFactory(series);
			editor.Model.Add(newItem);
			// When the chart already has exactly one visible series, an item for the chart's
			// Diagram is added to the same edit before Commit.
			if(ChartDiagramItem.XRObject.Series.Where(x => x.Visible).Count() == 1) {
				editor.Model.Add(ChartDiagramItem.ItemFactory(ChartDiagramItem.XRObject.Diagram));
			}
			editor.Commit();
			XRDiagram.SelectItem(newItem, ModifySelectionMode.ReplaceSelection);
		}
		protected override void InitializeChildren() {
			SeriesCollection seriesCollection = (SeriesCollection)Component;
			foreach(Series series in seriesCollection) {
				// Only the first auto-created series gets a node; the rest are skipped because the
				// shared node stands for them.
				if(series.IsAutoCreated) {
					if(Children.Any(x => x is ChartAutoCreatedSeriesNode)) continue;
				}
				AddChild(CreateNode(series));
			}
		}
		protected override void GenerateName(Series item) {
			item.Name = ((SeriesCollection)Component).GenerateName();
		}
		protected override Series CreateCollectionItem() {
			return new Series(string.Empty, DevExpress.XtraCharts.Native.SeriesViewFactory.DefaultViewType);
		}
		protected override ChartElementNodeBase CreateNode(Series component) {
			if(component.IsAutoCreated) return ChartAutoCreatedSeriesNode.Create(this);
			return ChartSeriesNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore((XRChart x) => x.Series);
		}
		internal override int CoerceIndex(object component, int index) {
			// While the shared auto-created node exists, every insertion index is Count - 1, just
			// before the last child; with 3 children that is 2.
			if(this.Children.Any(x => x is ChartAutoCreatedSeriesNode)) return Children.Count - 1;
			return base.CoerceIndex(component, index);
		}
		internal override ChartElementNodeBase FindNodeByComponent(object component) {
			ChartElementNodeBase autoCreatedSeriesNode = null;
			// An auto-created Series resolves to the shared node; the return inside the lambda
			// only leaves the lambda. Other components, or a missing shared node, fall back to the
			// base lookup.
			MayBe.If(component as Series, x => x.IsAutoCreated).Do(x => {
				autoCreatedSeriesNode = this.Children.FirstOrDefault(c => c is ChartAutoCreatedSeriesNode);
				return;
			});
			return autoCreatedSeriesNode ?? base.FindNodeByComponent(component);
		}
	}
}
