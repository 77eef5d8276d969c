/*
 * A WPF control that keeps a tree of chart element nodes in step with the report diagram that
 * edits a chart. Assigning EditingChartDiagramItem builds a single root ChartNode into Items. It
 * also subscribes to the diagram's SelectionChanged and the chart's ObjectHotTracked, so selecting
 * in the diagram sets SelectedNode and hovering sets HotTrackNode. In the other direction, setting
 * SelectedNode selects the matching diagram item. GetDiagramItem maps components to diagram items,
 * and FindNodeByDiagramItem maps diagram items back to tree nodes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class ChartStructureControl : Control {
		/// <summary>
		/// Items and RootNode are registered read-only; only this class can set them, through the
		/// private keys.
		/// </summary>
		static ChartStructureControl() {
			DependencyPropertyRegistrator<ChartStructureControl>.New()
				.Register(d => d.EditingChartDiagramItem, out EditingChartDiagramItemProperty, null, d => d.OnEditingChartDiagramItemChanged())
				.Register(d => d.SelectedNode, out SelectedNodeProperty, null, d => d.OnSelectedNodeChanged())
				.Register(d => d.HotTrackNode, out HotTrackNodeProperty, null)

				.RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty, null)
				.RegisterReadOnly(d => d.RootNode, out RootNodePropertyKey, out RootNodeProperty, null)
				.OverrideDefaultStyleKey();
		}


		public static readonly DependencyProperty EditingChartDiagramItemProperty;
		public static readonly DependencyProperty SelectedNodeProperty;
		public static readonly DependencyProperty HotTrackNodeProperty;
		public static readonly DependencyProperty ItemsProperty;
		private static readonly DependencyPropertyKey ItemsPropertyKey;
		public static readonly DependencyProperty RootNodeProperty;
		private static readonly DependencyPropertyKey RootNodePropertyKey;

		/// <summary>
		/// Assigned from the editing item when it changes, and used by OnSelectedNodeChanged to
		/// push selection back into the diagram.
		/// </summary>
		private DiagramControl diagram;

		void OnEditingChartDiagramItemChanged() {
			if(EditingChartDiagramItem == null)
				return;
			diagram = EditingChartDiagramItem.GetDiagram();
			// FillNodes must run before ConfigureSelectedItem, because SetSelectedNode searches
			// Items for the node that matches the diagram's selection.
			FillNodes();
			ConfigureSelectedItem();
			// The hard cast assumes every chart object exposes IChartInteractionProvider; hovering
			// an element with no diagram item clears HotTrackNode.
			var provider = (IChartInteractionProvider)EditingChartDiagramItem.XRObject;
			provider.ObjectHotTracked += (s, e) =>
				HotTrackNode = GetDiagramItem(e.Object).With(x => FindNodeByDiagramItem((XRDiagramItem)x));
		}
		void OnSelectedNodeChanged() {
			// A node that has not finished loading is skipped, as is a null selection, so no
			// diagram selection happens for them.
			if(SelectedNode == null || !SelectedNode.IsLoaded)
				return;
			// With and Do only run on a non-null value, so a component without a diagram item
			// leaves the diagram selection as it is.
			GetDiagramItem(SelectedNode.Component)
				.Do(x => diagram.SelectItem(x));
		}

		void FillNodes() {
			ObservableCollection<ChartElementNodeBase> collection = new ObservableCollection<ChartElementNodeBase>();
			RootNode = ChartNode.Create(EditingChartDiagramItem);
			collection.Add(RootNode);
			Items = collection;
		}
		void ConfigureSelectedItem() {
			diagram.SelectionChanged += (s, e) => SetSelectedNode((XRDiagramItem)diagram.PrimarySelection);
			// The handler fires only on later changes, so the current primary selection is applied
			// once here.
			SetSelectedNode((XRDiagramItem)diagram.PrimarySelection);
		}
		void SetSelectedNode(XRDiagramItem diagramItem) {
			// An empty diagram selection keeps the previous SelectedNode.
			if(diagramItem == null)
				return;
			var node = FindNodeByDiagramItem(diagramItem);
			// SetCurrentValue keeps any binding on SelectedNode. The change triggers
			// OnSelectedNodeChanged, which selects the item in the diagram again; the inequality
			// check prevents a redundant set.
			if(node != SelectedNode)
				this.SetCurrentValue(SelectedNodeProperty, node);
		}
		DiagramItem GetDiagramItem(object component) {
			// The chart itself maps to the editing diagram item. Chart elements get their item
			// from ItemFactory, and any other object maps to null.
			if(component is XRChart) {
				return EditingChartDiagramItem;
			}
			ChartElement element = component as ChartElement;
			if(element == null) {
				return null;
			}
			return EditingChartDiagramItem.ItemFactory(element);
		}
		ChartElementNodeBase FindNodeByDiagramItem(XRDiagramItem diagramItem) {
			// A chart diagram item contributes its own XRObject, and other items fall back to the
			// base XRObject. The result is searched for across the node tree.
			var component = (diagramItem as XRChartDiagramItem).With(x => x.XRObject) ?? diagramItem.XRObject;
			return ChartStructureHelper.FindNodeByComponent(Items, component);
		}

		public XRChartDiagramItem EditingChartDiagramItem {
			get { return (XRChartDiagramItem)GetValue(EditingChartDiagramItemProperty); }
			set { SetValue(EditingChartDiagramItemProperty, value); }
		}
		public ChartElementNodeBase SelectedNode {
			get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
			set { SetValue(SelectedNodeProperty, value); }
		}
		public ChartElementNodeBase HotTrackNode {
			get { return (ChartElementNodeBase)GetValue(HotTrackNodeProperty); }
			set { SetValue(HotTrackNodeProperty, value); }
		}
		public ObservableCollection<ChartElementNodeBase> Items {
			get { return (ObservableCollection<ChartElementNodeBase>)GetValue(ItemsProperty); }
			// The private setter goes through ItemsPropertyKey, which the read-only registration
			// requires.
			private set { SetValue(ItemsPropertyKey, value); }
		}
		public ChartNode RootNode {
			get { return (ChartNode)GetValue(RootNodeProperty); }
			private set { SetValue(RootNodePropertyKey, value); }
		}
	}
}
