/*
 * Root node of the chart designer's element tree, bound to the XRChart behind an
 * XRChartDiagramItem. On creation it listens to the diagram item's NestedItems and mirrors each
 * change into the tree. Added items are routed to the node owning their chart element and inserted
 * there, and removed items are found by component and detached. FindNodeToAdd, CreateNode and
 * CoerceIndex decide where series, legends, titles, annotations and the chart diagram go.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using EnumerableExtension = System.Linq.Enumerable;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using Diagram = DevExpress.XtraCharts.Diagram;
	[POCOViewModel]
	public class ChartNode : ChartElementNodeBase {
		public static ChartNode Create(XRChartDiagramItem chartDiagramItem) {
			return ViewModelSource.Create(() => new ChartNode(chartDiagramItem));
		}
		protected ChartNode(XRChartDiagramItem chartDiagramItem)
			: base(chartDiagramItem, null, chartDiagramItem.XRObject) {
			// Add and Remove jump to the Reset case after updating children, so each handled
			// change ends with RaisePropertiesChanged; any other action, such as Move or Replace,
			// throws.
			ReactHelper.Subscribe<DiagramItem>(chartDiagramItem, x => x.NestedItems, e => {
				switch(e.Action) {
					case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
						this.RaisePropertiesChanged();
						break;
					case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
						// The owner node of the new element is found first, then it picks the
						// child that should hold it; a null target returns from the whole handler,
						// skipping later items and the closing notification.
						foreach(XRObjectDiagramItem newChild in e.NewItems) {
							ChartElementNodeBase parentNode = FindOwnerNode((ChartElement)newChild.XRObject);
							ChartElementNodeBase parent = parentNode.FindNodeToAdd(newChild.XRObject);
							if(parent == null) return;
							ChartElementNodeBase node = parent.CreateNode(newChild.XRObject);
							parent.InsertChild(node, e.NewStartingIndex);
						}
						goto case System.Collections.Specialized.NotifyCollectionChangedAction.Reset;
					case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
						foreach(XRObjectDiagramItem oldChild in e.OldItems) {
							var node = ChartStructureHelper.FindNodeByComponent(this.Yield(), oldChild.XRObject);
							if(node == null) return;
							node.Parent.Children.Remove(node);
						}
						goto case System.Collections.Specialized.NotifyCollectionChangedAction.Reset;
					default: throw new InvalidOperationException();
				}
			});
			IsLoaded = true;
		}
		public new XRChart Component {
			get { return (XRChart)base.Component; }
		}
		public override string Header {
			get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_Chart); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/Chart"); }
		}
		internal override ChartElementNodeData Data {
			get { return ChartElementNodeData.DataSource; }
		}
		protected override void InitializeChildren() {
			AddChild(ChartSeriesCollectionNode.Create(this));
			// The diagram node is added only when the chart has a diagram; one added later is
			// placed by CoerceIndex.
			if(ChartDiagramItem.XRObject.Diagram != null) {
				AddChild(ChartDiagramNode.Create(this));
			}
			AddChild(ChartDefaultLegendNode.Create(this));
			AddChild(ChartLegendCollectionNode.Create(this));
			AddChild(ChartTitleCollectionNode.Create(this));
			AddChild(ChartAnnotationCollectionNode.Create(this));
		}
		/// <summary>
		/// Each listed type maps to the first child of the matching collection kind, and First
		/// throws if that node is missing; a Diagram is held by the chart node itself.
		/// </summary>
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			if(component is Series) {
				return EnumerableExtension.First(Children, x => x is ChartSeriesCollectionNode);
			} else if(component is Legend) {
				return EnumerableExtension.First(Children, x => x is ChartLegendCollectionNode);
			} else if(component is Title) {
				return EnumerableExtension.First(Children, x => x is ChartTitleCollectionNode);
			} else if(component is Annotation) {
				return EnumerableExtension.First(Children, x => x is ChartAnnotationCollectionNode);
			} else if(component is Diagram) {
				return this;
			}
			return base.FindNodeToAdd(component);
		}
		/// <summary>
		/// Looks for a direct child holding chartElement, then any node in the tree holding it,
		/// then recurses on the element's Owner; an ownerless element maps to this node. The
		/// element must implement IOwnedElement or the cast throws, and with no children the result
		/// is null.
		/// </summary>
		ChartElementNodeBase FindOwnerNode(ChartElement chartElement) {
			foreach(var node in Children) {
				if(node.Component == chartElement) return node;
				var childNode = ChartStructureHelper.FindNodeByComponent(this.Yield(), chartElement);
				if(childNode != null) return childNode;
				var owner = ((IOwnedElement)chartElement).Owner;
				if(owner == null) return this;
				childNode = FindOwnerNode((ChartElement)owner);
				if(childNode != null) return childNode;
			}
			return null;
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			if(component is Diagram) return ChartDiagramNode.Create(this);
			return base.CreateNode(component);
		}
		/// <summary>
		/// Example: with the series collection node at index 0, as InitializeChildren builds it, a
		/// new Diagram gets index 1.
		/// </summary>
		internal override int CoerceIndex(object component, int index) {
			if(component is Diagram) {
				ChartElementNodeBase seriesNode = EnumerableExtension.First(Children, x => x is ChartSeriesCollectionNode);
				return Children.IndexOf(seriesNode) + 1;
			}
			return base.CoerceIndex(component, index);
		}
	}
}
