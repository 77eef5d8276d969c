/*
 * Lets the user choose, pane by pane, whether the selected 2D chart axis is visible, and applies
 * that choice as one undoable step. When ReportModel is set, the diagram's primary selection is
 * read. If it is a chart element wrapping an Axis2D, its VisibilityInPanes table becomes the Items
 * list, one entry per pane. SaveCommand passes the edited Items to the diagram's undo manager,
 * which uses ChangePaneVisibility both to apply and to revert the change.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class VisibilityInPanesUITypeEditor : Control {
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty ItemsProperty;
		static readonly DependencyPropertyKey ItemsPropertyKey;

		static VisibilityInPanesUITypeEditor() {
			DependencyPropertyRegistrator<VisibilityInPanesUITypeEditor>.New()
				.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, d => d.OnReportModelChanged())
				.RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty, (IEnumerable<PaneVisibleItem>)null)
				.OverrideDefaultStyleKey();
		}

		readonly ICommand saveCommand;

		public VisibilityInPanesUITypeEditor() {
			saveCommand = DelegateCommandFactory.Create(Save);
		}
		public ICommand SaveCommand {
			get { return saveCommand; }
		}

		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}

		XRChartElementDiagramItem axisDiagramItem;
		/// <summary>
		/// Items keeps its earlier value when there is no model or when the selection is not an
		/// Axis2D element.
		/// </summary>
		void OnReportModelChanged() {
			if (ReportModel == null) return;
			axisDiagramItem = ReportModel.Diagram.PrimarySelection as XRChartElementDiagramItem;
			if(axisDiagramItem == null || !(axisDiagramItem.XRObject is Axis2D)){
				return;
			}
			Axis2D axis = (Axis2D)axisDiagramItem.XRObject;
			List<PaneVisibleItem> items = new List<PaneVisibleItem>();
			XRChartDiagramItem chart = axisDiagramItem.Chart;
			foreach(System.Collections.DictionaryEntry entry in axis.VisibilityInPanes) {
				XYDiagramPaneBase pane = (XYDiagramPaneBase)entry.Key;
				// Each pane is kept as a finder from the chart's item factory, with its Visible
				// flag copied from the table entry.
				DiagramItemFinder paneFinder = chart.ItemFactory(pane).GetFinder();
				items.Add(new PaneVisibleItem(paneFinder) { Visible = (bool)entry.Value });
			}
			Items = items;
		}

		public IEnumerable<PaneVisibleItem> Items {
			get { return (IEnumerable<PaneVisibleItem>)GetValue(ItemsProperty); }
			private set { SetValue(ItemsPropertyKey, value); }
		}

		void Save() {
			// Save uses axisDiagramItem from the last OnReportModelChanged, so an axis must have
			// been selected before Save runs.
			ReportModel.Diagram.UndoManager.Execute(transaction => {
				transaction.Execute(new PaneVisibilityState(axisDiagramItem.GetFinder(), Items), ChangePaneVisibility, ChangePaneVisibility, null);
			}, true);
		}

		/// <summary>
		/// Pairs an axis finder with pane visibility values; it is both the input and the result of
		/// ChangePaneVisibility.
		/// </summary>
		class PaneVisibilityState {
			readonly DiagramItemFinder finder;
			readonly IEnumerable<PaneVisibleItem> items;

			public PaneVisibilityState(DiagramItemFinder finder, IEnumerable<PaneVisibleItem> items) {
				this.finder = finder;
				this.items = items;
			}

			public DiagramItemFinder Finder { get { return finder; } }
			public IEnumerable<PaneVisibleItem> Items { get { return items; } }
		}

		/// <summary>
		/// Records the axis's current visibility and then applies state.Items, returning that
		/// record. For example, if pane A is visible and the state says hidden, A becomes hidden
		/// and the returned state says visible, so a second call restores A.
		/// </summary>
		PaneVisibilityState ChangePaneVisibility(PaneVisibilityState state) {
			List<PaneVisibleItem> items = new List<PaneVisibleItem>();
			// The axis is looked up again through the finder instead of the cached field, so undo
			// and redo act on the item the finder locates.
			XRChartElementDiagramItem axisDiagramItem = (XRChartElementDiagramItem)state.Finder.FindItem();
			Axis2D axis = (Axis2D)axisDiagramItem.XRObject;
			foreach(System.Collections.DictionaryEntry entry in axis.VisibilityInPanes) {
				XYDiagramPaneBase pane = (XYDiagramPaneBase)entry.Key;
				DiagramItemFinder paneFinder = axisDiagramItem.Chart.ItemFactory(pane).GetFinder();
				items.Add(new PaneVisibleItem(paneFinder) { Visible = (bool)entry.Value });
			}
			foreach(var item in state.Items) {
				axis.SetVisibilityInPane(item.Visible, item.Pane);
			} return new PaneVisibilityState(state.Finder, items);
		}

	}
}
