/*
 * Represents a report band in the designer diagram. The band's level, multi-column settings and
 * design-time detail count are exposed as item properties that read and write the underlying band
 * object. The item's child list is a single controls container followed by the band's sub-bands.
 * The report explorer lists those sub-bands together with the band's direct controls and re-sorts
 * an entry when that child's location changes. When Level changes, the item aligns it with the
 * band's real level, finds its position among the report's bands sorted by weighting factor, and
 * moves there inside a locked action, then writes back every leveled band's previous level. A
 * nested controller supplies stack layout, plus delete and store steps that save and restore item
 * indices.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Diagram.Core.Native.Serialization;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class BandDiagramItem : BandDiagramItemBase, IMappedContainer {
        /// <summary>
        /// Mirrors the level of the underlying group or detail report band; each change runs
        /// OnBandLevelChanged, which may move this item among its siblings.
        /// </summary>
        public static readonly DependencyProperty LevelProperty;
        static BandDiagramItem() {
            DependencyPropertyRegistrator<BandDiagramItem>.New()
                .Register(d => d.Level, out LevelProperty, 0, d => d.OnBandLevelChanged())
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Guards OnBandLevelChanged against re-entry while it assigns Level itself or moves bands.
        /// </summary>
        readonly Locker locker = new Locker();
        /// <summary>
        /// Wraps the band's own controls so they can appear as the first entry of InnerElements,
        /// ahead of the sub-bands.
        /// </summary>
        readonly internal BandControlsContainer controlsContainer = new BandControlsContainer();
        public BandDiagramItem() {
            SetLayoutProperties(this, LayoutProperties);
        }
        /// <summary>
        /// Null when the item has no children or its first child is not a controls container item.
        /// </summary>
        internal BandControlsContainerDiagramItem BandControlsContainer { get { return Items.FirstOrDefault() as BandControlsContainerDiagramItem; } }
        ICollectionWithStorage IMappedContainer.Collection { get { return (ICollectionWithStorage)Components; } }
        IMappedList IMappedContainer.MappedList { get { return (IMappedList)InnerElements; } }
        public int Level {
            get { return (int)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }
        /// <summary>
        /// The multi-column accessors cast XRObject to DetailBand, so they only work on items
        /// wrapping a detail band; any other band type fails the cast.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public MultiColumnMode MultiColumnMode { get { return ((DetailBand)XRObject).MultiColumn.Mode; } set { ((DetailBand)XRObject).MultiColumn.Mode = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ColumnLayout MultiColumnLayout { get { return ((DetailBand)XRObject).MultiColumn.Layout; } set { ((DetailBand)XRObject).MultiColumn.Layout = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int MultiColumnColumnCount { get { return ((DetailBand)XRObject).MultiColumn.ColumnCount; } set { ((DetailBand)XRObject).MultiColumn.ColumnCount = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public float MultiColumnColumnWidth { get { return ((DetailBand)XRObject).MultiColumn.ColumnWidth; } set { ((DetailBand)XRObject).MultiColumn.ColumnWidth = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public float MultiColumnColumnSpacing { get { return ((DetailBand)XRObject).MultiColumn.ColumnSpacing; } set { ((DetailBand)XRObject).MultiColumn.ColumnSpacing = value; } }
        /// <summary>
        /// Same pattern for DetailReportBand: reads and writes the nested report's design-time
        /// detail count.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int DetailCountAtDesignTime { get { return ((DetailReportBand)XRObject).ReportPrintOptions.DetailCountAtDesignTime; } set { ((DetailReportBand)XRObject).ReportPrintOptions.DetailCountAtDesignTime = value; } }
        protected override bool ReverseItemsOrder { get { return false; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new BandSmartTagViewModel(reportModel);
        }
        protected internal virtual void InitializeControlsContainer() {
            controlsContainer.Initialize(XRObject);
        }
        protected override void BindLayoutProperties() {
            BandLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
        }
        /// <summary>
        /// The controls container is given the band before the base initialization runs.
        /// </summary>
        protected override void InitializeCore() {
            InitializeControlsContainer();
            base.InitializeCore();
        }
        protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
            return new BandDiagramItemController(this);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            var baseProperties = base.GetEditableProperties();
            var injectAdditionalProperties = InjectAdditionalProperties(baseProperties);
            return InjectBandProperties(injectAdditionalProperties);
        }
        protected internal virtual IEnumerable<PropertyDescriptor> InjectAdditionalProperties(IEnumerable<PropertyDescriptor> baseProperties) {
            // Looks up the base descriptor by the DrillDownControl property name of
            // IDrillDownNode; when it is absent, the list is returned unchanged.
            var heightProperty = baseProperties.SingleOrDefault(p => p.Name == ExpressionHelper.GetPropertyName<IDrillDownNode, XRControl>(x => x.DrillDownControl));
            if(heightProperty != null) {
                // The descriptor stays writable only when the band directly before this one is a
                // GroupHeaderBand. For example, a band that follows a group header keeps it
                // editable, while a band that follows any other band kind gets a read-only copy.
                var isAutoHeightGroupHeader = DevExpress.XtraReports.UI.BandExtension.GetPreviousBand(XRObject) is GroupHeaderBand;
                // Replaces the descriptor with its adjusted copy and adds the band height property
                // under the name HeightF.
                baseProperties = baseProperties.InjectProperty(heightProperty.IsReadOnly(!isAutoHeightGroupHeader), null, true)
                    .InjectProperty(XRDiagramItemProperties.BandHeightFProperty, "HeightF", false);
            }
            return baseProperties;
        }
        /// <summary>
        /// Extension point; this implementation passes the properties through unchanged.
        /// </summary>
        protected internal virtual IEnumerable<PropertyDescriptor> InjectBandProperties(IEnumerable<PropertyDescriptor> baseProperties) {
            return baseProperties;
        }
        protected override IList<XRControl> GetComponentCollection() {
            // The resulting list, which is also stored in InnerElements, has the controls
            // container at index 0 followed by every sub-band. The container slot cannot be
            // replaced: setting it throws NotSupportedException.
            IList<SubBand> subBands = ListAdapter<SubBand>.FromObjectList(XRObject.SubBands);
            return InnerElements = ListAdapter<XRControl>.FromTwoLists(
                ListAdapter<SubBand>.FromObject(() => controlsContainer, x => { throw new NotSupportedException(); }),
                subBands,
                x => false);
        }
        protected internal override bool CanAddItem(DiagramItem item) {
            // Table-of-contents items cannot be added to a band.
            return !(item is XRTableOfContentsDiagramItem);
        }
        internal IList<XRControl> InnerElements;
        protected override ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
            // Explorer entries cover both sub-bands and the controls placed directly on the band,
            // ordered by ControlComparer.
            var subBands = XRObject.SubBands.Concat(((XRControl)XRObject).Controls.Cast<XRControl>());
            var result = new ObservableCollection<IReportExplorerItem>(subBands
                .Select(Report.Factory.GetModel).Cast<XRControlDiagramItem>()
                .OrderBy(x => x.XRObject, new ControlComparer()));
            foreach(var subBand in subBands) {
                // Removing the handler before adding it keeps each child subscribed once, even
                // when the explorer items are rebuilt repeatedly.
                subBand.LocationChanged -= OnChildLocationChanged;
                subBand.LocationChanged += OnChildLocationChanged;
            }
            return result;
        }
        protected override void OnChildLocationChanged(object sender, ChangeEventArgs e) {
            var control = sender as XRControl;
            var controls = XRObject.SubBands.Concat(((XRControl)XRObject).Controls.Cast<XRControl>());
            // Events from controls that are no longer sub-bands or direct controls of this band
            // are ignored.
            if(!controls.Contains(control))
                return;
            // Resolves the explorer model of the moved control so that only its entry is
            // repositioned.
            var item = controls.Select(Report.Factory.GetModel).Cast<XRControlDiagramItem>().First(x => x.XRObject == sender);
            MoveReportExplorerItem(item);
        }


        private static void UpdateLevel(BandDiagramItem item) {
            // Any band that is not a GroupBand is treated as a DetailReportBand.
            var level = item.XRObject is GroupBand ? ((GroupBand)item.XRObject).Level : ((DetailReportBand)item.XRObject).Level;
            if (item.Level != level)
                item.Level = level;
        }
        private int GetOrderedBandIndex() {
            // Vertical bands are left out and replaced by one container entry, so together they
            // take a single slot in the ordering.
            var container = new VerticalBandsContainer();
            container.Initialize(((XRControl)XRObject).Report);
            var bands = new List<Band>(((XRControl)XRObject).Report.Bands.Cast<Band>().Where(x => !(x is VerticalBand))).Concat(container.Yield()).ToList();
            // Sorting by weighting factor gives this band's position in report order; First throws
            // if the band is not in the list.
            var index = bands.OrderBy(item => ((XRControl)item).GetWeightingFactor())
                .Select((o, i) => new { o, i }).First(x => x.o == XRObject).i;
            return index;
        }
        void OnBandLevelChanged() {
            // Level assignments made inside the locked move below arrive here and must not start
            // another move.
            if(locker.IsLocked)
                return;
            var owner = this.ParentItem() as IXRDiagramContainer;
            // Nothing happens until the item sits in a diagram container and the band belongs to a
            // report.
            if(owner == null || ((XRControl)XRObject).Report == null)
                return;
            // If Level differs from the band's own level, the band's value wins. For example,
            // Level 3 on a band whose level is 2 is reset to 2.
            if(Level != GetBandLevel(XRObject))
                Level = GetBandLevel(XRObject);
            var newIndex = GetOrderedBandIndex();
            // The item is moved only when its current index among the owner's items differs from
            // its index in report order.
            if(newIndex != owner.Items.IndexOf(this)) {
                locker.DoLockedAction(() => {
                    // Every leveled band's level is recorded before the move and written back
                    // afterwards, so the move cannot leave any band with a changed level;
                    // UpdateLevel then syncs each item's Level property.
                    var bandLevels = new Dictionary<Band, int>();
                    var bandsGroup = Report.Diagram.RootItem.GetLeveledBands(x => true);
                    bandsGroup.ForEach(x => bandLevels[x.XRObject] = GetBandLevel(x.XRObject));
                    // For group bands, the move and the level writes run between BeginInit and
                    // EndInit on the root report.
                    if(XRObject is GroupBand)
                        ((XRControl)XRObject).RootReport.BeginInit();
                    owner.Items.Move(owner.Items.IndexOf(this), newIndex);
                    Level = GetBandLevel(XRObject);
                    bandsGroup.ForEach(x => {
                        SetBandLevel(x.XRObject, bandLevels[x.XRObject]);
                        UpdateLevel(x);
                    });
                    if(XRObject is GroupBand)
                        ((XRControl)XRObject).RootReport.EndInit();
                });
            }
            // The layout is refreshed unless the root report is still loading.
            if(!((XRControl)((XRControl)XRObject).RootReport).ReportIsLoading)
                this.NotifyLayoutChanged();
        }
        /// <summary>
        /// Only group header, group footer and detail report bands have a level; any other kind
        /// throws NotSupportedException.
        /// </summary>
        internal static int GetBandLevel(Band x) {
            if(x.BandKind == BandKind.GroupHeader || x.BandKind == BandKind.GroupFooter)
                return ((GroupBand)x).Level;
            if(x.BandKind == BandKind.DetailReport)
                return ((DetailReportBand)x).Level;
            throw new NotSupportedException();
        }
        /// <summary>
        /// Counterpart of GetBandLevel and supports the same band kinds.
        /// </summary>
        static void SetBandLevel(Band band, int level) {
            if(band.BandKind == BandKind.GroupHeader || band.BandKind == BandKind.GroupFooter)
                ((GroupBand)band).Level = level;
            else if(band.BandKind == BandKind.DetailReport)
                ((DetailReportBand)band).Level = level;
            else throw new NotSupportedException();
        }
        protected class BandDiagramItemController : BandDiagramItemBase.BandDiagramItemControllerBase {
            protected new BandDiagramItem Item { get { return (BandDiagramItem)base.Item; } }
            public BandDiagramItemController(BandDiagramItem item)
                : base(item) {
            }
            internal override LayoutTraits GetLayoutTraits() {
                // Children of a band are arranged with stack layout behavior.
                return LayoutTraits.Create<IDiagramContainerBase>(Item,
                    new StackLayoutBehavior(x => false));
            }
            internal override void BeforeDelete(ITransaction transaction) {
                base.BeforeDelete(transaction);
                // Registers a transaction step. The first delegate captures the item's index map
                // while the item can still be found; the second restores that map onto the item
                // found again by the same finder.
                transaction.Execute(Item.GetFinder(), unused =>
                {
                    var map = DiagramItemIndicesHelper.Store(unused.FindItem());
                    return new { ItemFinder = unused, Map = map };
                },
                x =>
                {
                    DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
                    return x.ItemFinder;
                }, null);
            }
            internal override Func<IDiagramItem> CustomStore() {
                // Takes the item's index map and serialized form now. The returned factory
                // rebuilds a new item from that snapshot on each call and reapplies the indices.
                // Single requires deserialization to yield exactly one item.
                var diagram = Diagram;
                var indexMap = DiagramItemIndicesHelper.Store(Item);
                var serializer = diagram.Controller.CloneSerializer;
                var array = Item.YieldToArray();
                var store = serializer.Serialize(array);
                return () => {
                    var items = serializer.Deserialize(store, (RootDeserializationContext)null).UnwrapException();
                    var singleDiagramItem = items.Single();
                    DiagramItemIndicesHelper.Restore(singleDiagramItem, indexMap);
                    return singleDiagramItem;
                };
            }
            /// <summary>
            /// Bands get no margins adorner.
            /// </summary>
            protected override bool NeedToCreateMarginsAdorner() {
                return false;
            }
        }
    }
}
