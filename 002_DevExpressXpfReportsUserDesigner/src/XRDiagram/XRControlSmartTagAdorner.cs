/*
 * Smart-tag adorner for one report control item. It passes the diagram's root item, cast to the
 * report item, to the base class, then stores the adorned control item and the report's diagram in
 * dependency properties. The base class asks it for the smart tag owner, which is the adorned
 * item, and for the screen point where the smart tag window opens.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRControlSmartTagAdorner : XRSmartTagAdornerBase, IXRAdorner {
		public static readonly DependencyProperty DiagramItemProperty;
		public static readonly DependencyProperty DiagramProperty;
		static XRControlSmartTagAdorner() {
			DependencyPropertyRegistrator<XRControlSmartTagAdorner>.New()
				 .Register(d => d.DiagramItem, out DiagramItemProperty, null)
				 .Register(d => d.Diagram, out DiagramProperty, null)
				.OverrideDefaultStyleKey();
		}
		public XRControlDiagramItem DiagramItem {
			get { return (XRControlDiagramItem)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		public XRDiagramControl Diagram {
			get { return (XRDiagramControl)GetValue(DiagramProperty); }
			set { SetValue(DiagramProperty, value); }
		}
		/// <summary>
		/// Computed once in the constructor, so it keeps the value from creation time even if the
		/// item is later moved.
		/// </summary>
		public bool IsInVerticalBand { get; }
		DiagramItem IXRAdorner.DiagramItem { get { return DiagramItem; } }
		public XRControlSmartTagAdorner(XRControlDiagramItem item) :
				base((XtraReportDiagramItem)item.GetDiagram().RootItem) {
			DiagramItem = item;
			Diagram = ReportModel.Diagram;
			IsInVerticalBand = item.IsInVerticalBand();
		}
		protected override ISmartTagOwner GetSmartTagOwner() {
			return DiagramItem;
		}
		protected override Point GetSmartTagWindowPosition() {
			// Top-right corner of the toggle button in screen pixels; SmartTagButton is set only
			// in OnApplyTemplate, so the template must already be applied.
			return SmartTagButton.PointToScreen(new Point(SmartTagButton.ActualWidth, 0));
		}
	}
}
