/*
 * Builds a diagram container whose child items mirror an XRControl's Controls collection and whose
 * report explorer list stays sorted. Components wraps the control list through the report factory.
 * BindDiagramItems keeps Items, hosted on the template's Canvas, in step with Components. Changes
 * to Components feed UpdateReportExplorerItems, which rebuilds or patches the explorer list.
 * LocationChanged handlers on each child move its entry whenever the child is repositioned.
 * InitializeCore must run before explorer updates do anything, since they are ignored until the
 * first Reset builds the list.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using System.Windows.Controls;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [TemplatePart(Name = ItemsPanelName, Type = typeof(Canvas))]
    [System.Windows.Markup.ContentProperty("Items")]
    public abstract class XRControlDiagramContainerBase : XRControlDiagramItem, IReportExplorerContainerItem {
        static XRControlDiagramContainerBase() {
            // The metadata overrides stop containers from rotating and clip children to the
            // container's bounds.
            AssemblyInitializer.Init();
            DependencyPropertyRegistrator<XRControlDiagramContainerBase>.New()
                .OverrideMetadata(CanRotateProperty, false)
                .OverrideMetadata(ClipToBoundsProperty, true)
                .OverrideDefaultStyleKey();
        }
        
        /// <summary>
        /// Containers refuse dropped items unless a subclass overrides this.
        /// </summary>
        internal protected virtual bool CanAddItem(DiagramItem item) { return false; }
        protected XRControlDiagramContainerBase(bool supportInplaceEditing)
            : base(supportInplaceEditing) {
            Items = CreateDiagramItemCollection();
        }
        public DiagramItemCollection Items { get; private set; }
        internal protected override sealed IList<DiagramItem> NestedItems { get { return Items; } }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Items renders into the Canvas named ItemsPanel in the template; the hard cast
            // requires that part to be a Canvas.
            Items.SetHost(panel = (Canvas)GetTemplateChild(ItemsPanelName));
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            Components = XRObjectModelCollection<XRControlDiagramItem>.Create(GetComponentCollection(), Report.Factory);
            Components.CollectionChanged += (s, e) => OnComponentsCollectionChanged(e);
            // ReverseItemsOrder lets a subclass list diagram items in the reverse order of the
            // underlying controls.
            BindDiagramItems(Components, Items, ReverseItemsOrder, false);
            // A synthetic Reset builds the explorer list and attaches location handlers for the
            // initial children.
            UpdateReportExplorerItems(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        protected virtual void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
            UpdateReportExplorerItems(e);
        }
        public ObservableCollection<XRControlDiagramItem> Components { get; private set; }
        protected virtual IList<XRControl> GetComponentCollection() {
            return ListAdapter<XRControl>.FromObjectList(XRObject.Controls);
        }
        protected const string ItemsPanelName = "ItemsPanel";
        
        protected abstract bool ReverseItemsOrder { get; }
        ObservableCollection<IReportExplorerItem> items;
        public IEnumerable<IReportExplorerItem> ChildItems { get { return items; } }
        private Canvas panel;
        internal void UpdateReportExplorerItems(NotifyCollectionChangedEventArgs e) {
            if(e.Action == NotifyCollectionChangedAction.Reset) {
                items = InitializeReportExplorerItems();
            } else {
                // Incremental changes that arrive before the first Reset are dropped; the next
                // Reset rebuilds everything anyway.
                if(items == null) return;
                switch(e.Action){
                    case NotifyCollectionChangedAction.Add:
                        AddReportExplorerItems(e);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        RemoveReportExplorerItems(e);
                        break;
                    // Replace is handled as a removal followed by an insertion at the sorted
                    // position.
                    case NotifyCollectionChangedAction.Replace:
                        RemoveReportExplorerItems(e);
                        AddReportExplorerItems(e);
                        break;
                    // Move and any other action are rejected rather than silently ignored.
                    default:
                        throw new System.NotSupportedException();
                }
            }
        }
        protected virtual ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
            // The initial order comes from ControlComparer, based on each child's XRObject.
            var collection = new ObservableCollection<IReportExplorerItem>(Components.OrderBy(x => x.XRObject, new ControlComparer()));
            foreach(var control in Components) {
                // Unsubscribing first keeps repeated Resets from attaching the same handler twice.
                control.XRObject.LocationChanged -= OnChildLocationChanged;
                control.XRObject.LocationChanged += OnChildLocationChanged;
            }
            return collection;
        }
        void AddReportExplorerItems(NotifyCollectionChangedEventArgs e) {
            foreach(XRControlDiagramItem controlDiagramItem in e.NewItems) {
                // The index is computed before the item is inserted, so it positions the item
                // among the existing entries.
                int insertIndex = ReportExplorerHelper.GetInsertControlIndex(this, controlDiagramItem);
                controlDiagramItem.XRObject.LocationChanged += OnChildLocationChanged;
                items.Insert(insertIndex, controlDiagramItem);
            }
        }
        void RemoveReportExplorerItems(NotifyCollectionChangedEventArgs e) {
            foreach(XRControlDiagramItem controlDiagramItem in e.OldItems) {
                controlDiagramItem.XRObject.LocationChanged -= OnChildLocationChanged;
                items.Remove(controlDiagramItem);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected void MoveReportExplorerItem(XRControlDiagramItem controlDiagramItem) {
            // Used after a child moves: its current slot is looked up and the item is shifted to
            // the slot the helper computes.
            int oldIndex = items.IndexOf(controlDiagramItem);
            int insertIndex = ReportExplorerHelper.GetInsertControlIndex(this, controlDiagramItem);
            items.Move(oldIndex, insertIndex);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected virtual void OnChildLocationChanged(object sender, ChangeEventArgs e) {
            // First throws if the sender belongs to no child in Components.
            MoveReportExplorerItem(Components.First(x => x.XRObject == sender));
        }
    }
}
