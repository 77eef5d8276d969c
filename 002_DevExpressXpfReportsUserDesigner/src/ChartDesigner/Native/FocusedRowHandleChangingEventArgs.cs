/*
 * Event arguments for a routed event raised before focus moves to another row in the chart
 * designer tree list. Handlers can set Cancel to veto the move to the row handle passed in.
 */
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.DrawingSurface.ChartDiagram.Service;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Utils.Localization;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Utils.About;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.StructureExplorer;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class FocusedRowHandleChangingEventArgs : RoutedEventArgs {
		public bool Cancel { get; set; }
		public int Handle { get; private set; }
		public FocusedRowHandleChangingEventArgs(int newHandle) {
			// Bound to the routed event in the constructor, so code raising it only needs to
			// construct the arguments.
			RoutedEvent = ChartDesignerTreeListView.FocusedRowHandleChangingEvent;
			// The change proceeds unless a handler sets this to true.
			Cancel = false;
			Handle = newHandle;
		}
	}
}
