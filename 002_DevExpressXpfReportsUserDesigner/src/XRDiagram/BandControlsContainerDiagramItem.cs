/*
 * Diagram item for the container that holds a band's controls. It cannot be selected, creates no
 * smart tag and keeps an empty Report Explorer list of its own. It forwards changes in its
 * component collection to the band item that owns it, so that band item's explorer list is updated
 * instead. Its components come from the container's OwnerControls. Its controller creates no
 * header, border or ruler adorner, and while it has a parent it binds its band height two-way to
 * the owner band item's height.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Adorners;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Diagram.Core.Layout.Native;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class BandControlsContainerDiagramItem : SubBandDiagramItem {
        /// <summary>
        /// This is null when the controller's parent is not a BandDiagramItem, so the members that
        /// use it depend on the container being parented by a band item.
        /// </summary>
        internal BandDiagramItem OwnerBandItem => Controller.ParentItem as BandDiagramItem;
        static BandControlsContainerDiagramItem() {
            // Setting CanSelect to false by default for this type keeps the container itself from
            // being picked in the designer.
            DependencyPropertyRegistrator<BandControlsContainerDiagramItem>.New()
                .OverrideMetadata(CanSelectProperty, false);
        }
        protected internal override bool ShouldCreateSmartTag { get { return false; } }
        protected override void OnAttachItem() { }
        protected override ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
            return new ObservableCollection<IReportExplorerItem>();
        }
        protected override void InitializeCore() {
            base.InitializeCore();
        }
        protected override void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // The container's own explorer list stays empty, so its control changes have to appear
            // in the owning band item's list.
            OwnerBandItem.UpdateReportExplorerItems(e);
        }
        protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
            return new BandControlsContainerController(this);
        }
        public new BandControlsContainer XRObject { get { return (BandControlsContainer)base.XRObject; } }
        protected override IList<XRControl> GetComponentCollection() {
            // Adapts XRObject.OwnerControls to IList<XRControl> through ListAdapter, so the
            // component list reflects the container's controls.
            return ListAdapter<XRControl>.FromObjectList(XRObject.OwnerControls);
        }
        protected override void OnChildLocationChanged(object sender, ChangeEventArgs e) {
            // Only a sender that matches a component's XRObject moves an explorer entry. Location
            // changes from any other object are ignored.
            var control = Components.FirstOrDefault(x => x.XRObject == sender);
            if(control != null) MoveReportExplorerItem(control);
        }
        internal override bool ClipToBoundsInternal() {
            return false;
        }
        protected new class BandControlsContainerController : SubBandController {
            protected new BandControlsContainerDiagramItem Item { get { return (BandControlsContainerDiagramItem)base.Item; } }
            public BandControlsContainerController(SubBandDiagramItem item)
                : base(item) { }
            protected override bool NeedToCreateHeaderAdorner() => false;
            protected override internal bool NeedToCreateBandBorderAdorner() => false;
            protected override bool NeedToCreateRulerAdorner() => false;
            internal override void SetParent(IDiagramItem owner, IDiagramControl diagram, int newIndex, Action after) {
                // The base call runs first so the parent is set before OwnerBandItem is read for
                // the binding source.
                base.SetParent(owner, diagram, newIndex, after);
                if(owner != null) {
                    // The two-way binding keeps BandHeightF equal on this container and its owner
                    // band item, whichever side changes.
                    BindingOperations.SetBinding(Item.LayoutProperties, BandLayoutProperties.BandHeightFProperty, new Binding("BandHeightF") { Source = Item.OwnerBandItem.LayoutProperties, Mode = BindingMode.TwoWay });
                } else {
                    // Clearing a WPF binding drops the bound value. The current height is saved
                    // and written back afterwards, so a detached container keeps the height it
                    // last had.
                    var old = Item.LayoutProperties.BandHeightF;
                    BindingOperations.ClearBinding(Item.LayoutProperties, BandLayoutProperties.BandHeightFProperty);
                    Item.LayoutProperties.BandHeightF = old;
                }
            }
        }
    }
}
