/*
 * Tree node for one series. Its header is the series name plus a localized note when the view's
 * diagram type differs from the chart's current diagram type. Its children are the label, the
 * points, and an indicator or title collection chosen by the view kind. It toggles Series.Visible
 * through the selection model and adjusts the removal model when the last visible series goes.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using System.Collections.Generic;
using DevExpress.Charts.Native;
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using Diagram = DevExpress.XtraCharts.Diagram;
	[POCOViewModel]
	public class ChartSeriesNode : ChartCollectionItemNode<Series> {
		public static ChartSeriesNode Create(ChartSeriesCollectionNode seriesNode, Series series) {
			return ViewModelSource.Create(() => new ChartSeriesNode(seriesNode, series));
		}
		protected ChartSeriesNode(ChartSeriesCollectionNode seriesNode, Series series)
			: base(seriesNode, series) {
		}
		#region IChartVisibleNode implementation
		public override bool CanChangeVisibility {
			get { return true; }
		}
		public override bool Visible {
			get { return Component.Visible; }
		}
		public override string Header {
			get {
				string tail = "";
				// Parent.Parent is cast to ChartNode; tail stays empty when any link is missing or
				// the chart has no diagram.
				if(Parent != null && Parent.Parent != null && Component != null && Component.View != null) {
					XRChart diagram = ((ChartNode)(Parent.Parent)).Component;
					if(diagram.Diagram != null) {
						Type diagramType = diagram.Diagram.GetType();
						bool hasCompatibleTypes = Component.View.DiagramType == diagramType;
						if(!hasCompatibleTypes) tail = ChartLocalizer.GetString(ChartStringId.IncompatibleSeriesHeader);
					}
				}
				if(Component == null) return base.Header;
				// Example: a compatible series named Series 1 gives "Series 1 " with a trailing
				// space, since tail is empty.
				return Component.Name + " " + tail;
			}
		}
		#endregion
		internal override ChartElementNodeData Data {
			get { return ChartElementNodeData.DataSource; }
		}
		protected override void InitializeChildren() {
			if(Component.Label != null) {
				AddChild(SeriesLabelNode.Create(this));
			}
			AddChild(SeriesPointsNode.Create(this));
			// Indicator nodes exist only for XY 2D views and series title nodes only for
			// simple-diagram views; FindNodeToAdd uses First on them, which throws if the matching
			// child is absent.
			if(Component.View is XYDiagram2DSeriesViewBase) {
				AddChild(SeriesIndicatorCollectionNode.Create(this));
			}
			if(Component.View is SimpleDiagramSeriesViewBase) {
				AddChild(SeriesTitleCollectionNode.Create(this));
			}
		}
		protected internal override void BeforeRemove(IList<IMultiModel> editorModel) {
			base.BeforeRemove(editorModel);
			// Acts only when exactly one visible series exists and it is this one; the scan runs
			// from the end and drops just the last Diagram entry from editorModel.
			if(ChartDiagramItem.XRObject.Series.Where(x => x.Visible).Count() == 1) {
				if(!Component.Visible) return;
				for(int i = editorModel.Count - 1; i >= 0; i--) {
					if(editorModel[i].GetUnderlyingItem().XRObject is Diagram) {
						editorModel.RemoveAt(i);
						break;
					}
				}
			}
		}
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				var selection = ChartDiagramItem.GetDiagram().SelectionModel;
				selection.SetPropertyValueCore((Series x) => x.Visible, !Visible);
			});
		}
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			if(component is Indicator) {
				return Children.First(x => x is SeriesIndicatorCollectionNode);
			}
			if(component is SeriesTitle) {
				return Children.First(x => x is SeriesTitleCollectionNode);
			}
			return base.FindNodeToAdd(component);
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			if(component is SeriesLabelBase) return SeriesLabelNode.Create(this);
			return base.CreateNode(component);
		}
	}
}
