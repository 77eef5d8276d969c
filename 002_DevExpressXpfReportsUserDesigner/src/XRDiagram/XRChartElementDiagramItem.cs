/*
 * Chart elements appear as diagram items nested inside a chart diagram item, and the user cannot
 * copy, move, resize or delete them. Selection changes on an element are passed to the owning
 * chart. For storing an item, the controller captures a finder for the chart and a clone of the
 * element, and later rebuilds the item through the chart's factory. The factory creates element
 * items bound to one owner chart.
 */
using System;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core.Native;
using System.Windows;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Utils;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRChartElementDiagramItem : XRObjectDiagramItem {
		/// <summary>
		/// Runs once per type, so these defaults apply to every derived element item unless a
		/// subclass overrides them again.
		/// </summary>
		static XRChartElementDiagramItem() {
			DependencyPropertyRegistrator<XRChartElementDiagramItem>.New()
				.OverrideMetadata(DefaultStyleKeyProperty, (Action<XRChartElementDiagramItem>)null)
				.OverrideMetadata(CanCopyProperty, false, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(CanMoveProperty, false, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(CanResizeProperty, false, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(CanDeleteProperty, false, null, FrameworkPropertyMetadataOptions.None);
		}
		protected XRChartElementDiagramItem() {
			SelectionLayer = new EmptySelectionLayer();
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Whenever this item's selection state changes, the owning chart refreshes its own
			// selection.
			SetOnIsSelectedChangedAction(this, () => { Chart.UpdateSelection(); });
		}
		public new ChartElement XRObject { get { return (ChartElement)base.XRObject; } }
		public XRChartDiagramItem Chart {
			// The cast assumes the model owner is always a chart diagram item; any other owner
			// throws.
			get { return (XRChartDiagramItem)ModelOwner; }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() { return new XRChartElementDiagramItemController(this); }
		protected class XRChartElementDiagramItemController : XRDiagramItemControllerBase {
			public XRChartElementDiagramItemController(XRChartElementDiagramItem item) : base(item) { }
			public new XRChartElementDiagramItem Item { get { return (XRChartElementDiagramItem)base.Item; } }
			internal override Func<IDiagramItem> CustomStore() {
				// A finder and a clone are captured instead of live references, so the returned
				// function locates the chart again when called and rebuilds the item from the
				// element's state at store time.
				var chartFinder = Item.Chart.GetFinder();
				ChartElement storedObject = (ChartElement)Item.XRObject.Clone();
				return () => ((XRChartDiagramItem)chartFinder.FindItem()).Factory.GetModel(storedObject);
			}
		}
	}
	public sealed class XRChartElementModelFactory : ModelFactory<ChartElement, XRChartElementDiagramItem> {
		/// <summary>
		/// Each item the factory creates is initialized with its element and this owner chart.
		/// </summary>
		internal XRChartElementModelFactory(XRChartDiagramItem owner) : base((item, element) => item.Initialize(element, owner)) {
			Initialize(this, owner.Report.ModelOwner.ModelRegistries);
		}
	}
}
