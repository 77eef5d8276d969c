/*
 * Tree list for chart-designer nodes that links hovering and focus to the chart. Moving the mouse
 * over a row sets HotTrackNode. Its change callback moves the highlight flag, scrolls the row into
 * view and hot-tracks the matching element in its owner chart. Focus changes go through a coercion
 * step: it commits pending edits, then raises a bubbling FocusedRowHandleChanging event. The
 * view's own handler vetoes that change for collection nodes, so focus stays on the current row.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.TreeList;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    public class ChartDesignerTreeListView: TreeListView {   
        public static readonly RoutedEvent FocusedRowHandleChangingEvent;   
        public static readonly DependencyProperty HotTrackNodeProperty;
        static ChartDesignerTreeListView() {
            FocusedRowHandleChangingEvent = EventManager.RegisterRoutedEvent("FocusedRowHandleChanging", RoutingStrategy.Bubble, typeof(FocusedRowHandleChangingEventHandler), typeof(ChartDesignerTreeListView));
            // HotTrackNode binds two-way by default, so a bound source follows hover changes;
            // FocusedRowHandle coercion is rerouted through CoerceFocusedRowHandleInternal.
            DependencyPropertyRegistrator<ChartDesignerTreeListView>.New()
                .Register(d => d.HotTrackNode, out HotTrackNodeProperty, null, (d, e) => d.OnHotTrackNodeChanged(e) , FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .OverrideMetadata<int>(FocusedRowHandleProperty, null, (d, v) => d.CoerceFocusedRowHandleInternal(v));            
        }
        public event FocusedRowHandleChangingEventHandler FocusedRowHandleChanging {
            add { AddHandler(FocusedRowHandleChangingEvent, value); }
            remove { RemoveHandler(FocusedRowHandleChangingEvent, value); }
        }
        public ChartDesignerTreeListView() {
            // Subscribing here puts the collection-node veto in place for every instance before
            // any focus change can be coerced.
            FocusedRowHandleChanging += OnFocusedRowHandleChanging;         
        }
        public ChartElementNodeBase HotTrackNode {
            get { return (ChartElementNodeBase)GetValue(HotTrackNodeProperty); }
            set { SetValue(HotTrackNodeProperty, value); }
        }
        /// <summary>
        /// Clears the old node's highlight first, so at most one node stays highlighted; a null new
        /// value only clears and stops.
        /// </summary>
        void OnHotTrackNodeChanged(DependencyPropertyChangedEventArgs e) {
            SetIsHighlightedNode((ChartElementNodeBase)e.OldValue, false);
            var newNode = (ChartElementNodeBase)e.NewValue;
            if(newNode == null) return;
            SetIsHighlightedNode(newNode, true);
            var rowHandle = DataControl.FindRow(newNode);            
            var treeListNode = GetNodeByRowHandle(rowHandle);
            DataProviderBase.MakeRowVisible(rowHandle);
            
            var chartElement = newNode.Component as ChartElement;
            // If the component is not a ChartElement or has no owner chart, the chain stops and
            // nothing is hot-tracked in the chart.
            chartElement.With(x => x.FindOwnerChart())
                    .Do(x => {
                        x.HotHitElement(newNode.Component as IHitTest);
                        var reportDiagramItem = XtraReportDiagramItem.GetReportModel(this);
                        // The render layer is invalidated so the hot-tracked element is redrawn in
                        // the report diagram.
                        reportDiagramItem.Diagram.InvalidateRenderLayer();                            
                    });
        }
        protected override void OnPreviewMouseMove(MouseEventArgs e) {
            base.OnPreviewMouseMove(e);

            var hitInfo = CalcHitInfo(e.GetPosition(this));

            if(hitInfo.InRowCell) {
                // The row object is cast directly, so every row in this view is expected to be a
                // ChartElementNodeBase.
                var targetItem = (ChartElementNodeBase)GetRowData(hitInfo.RowHandle).Row;
                if(HotTrackNode != targetItem) {
                    SetIsHighlightedNode(HotTrackNode, false);
                }
                HotTrackNode = targetItem;
            } else {
                // Leaving the cells, for example over a header or empty space, drops the hover
                // state.
                ResetHotTrackNode();
            }
        }
        protected override void OnMouseLeave(MouseEventArgs e) {
            base.OnMouseLeave(e);
            ResetHotTrackNode();
        }
        /// <summary>
        /// A null node is skipped, so callers can pass HotTrackNode even when nothing is hovered.
        /// </summary>
        static void SetIsHighlightedNode(ChartElementNodeBase node, bool isHighlighted) {
            node.Do(x => x.IsHighlighted = isHighlighted);
        }

        void ResetHotTrackNode() {
            SetIsHighlightedNode(HotTrackNode, false);
            HotTrackNode = null;
        }
        void OnFocusedRowHandleChanging(object sender, FocusedRowHandleChangingEventArgs e) {
            // A change to the invalid handle, such as clearing focus, is never vetoed.
            if(e.Handle == DataControlBase.InvalidRowHandle)
                return;
            ChartDesignerTreeListView view = (ChartDesignerTreeListView)sender;
            RowData rowData = view.GetRowData(e.Handle);
            if(rowData == null) return;
            ChartElementNodeBase targetItem = (ChartElementNodeBase)rowData.Row;
            // Collection nodes cannot take focus. Handled is set either way, and coercion checks
            // both flags, so only a collection node keeps focus on the current row.
            e.Cancel = targetItem is IChartCollectionNode;
            e.Handled = true;
        }
        int CoerceFocusedRowHandleInternal(int newValue) {
            // If pending edits cannot be committed, focus stays where it is and the selection
            // strategy is told that navigation was cancelled.
            if(!FocusedView.CommitEditing()){
                SelectionStrategy.OnNavigationCanceled();
                newValue = FocusedRowHandle;                
            } else {
                var e = new FocusedRowHandleChangingEventArgs(newValue);
                RaiseEvent(e);              
                // Both flags are required. For example, a handler that sets Cancel but not Handled
                // lets the change through to normal coercion.
                bool shouldCancel = e.Cancel && e.Handled;
                newValue = shouldCancel ? FocusedRowHandle : CoerceFocusedRowHandle(newValue);
            }
            return newValue;
        }
    }
}
