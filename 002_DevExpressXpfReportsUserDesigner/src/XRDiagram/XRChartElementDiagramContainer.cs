/*
 * Base for chart-element diagram items that hold child elements. On initialization a subclass's
 * CreateElements supplies the chart elements. The chart's factory wraps them into an observable
 * collection of diagram items, which is bound to Items, the collection the diagram shows, and
 * IMappedContainer exposes both sides. Its controller records child item indices inside the
 * deletion transaction and restores them from the stored map. Custom store snapshots a clone of
 * the element for later recreation.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraCharts;
    public abstract class XRChartElementDiagramContainer : XRChartElementDiagramItem, IMappedContainer {
        readonly DiagramItemCollection items;
        /// <summary>
        /// Set only in InitializeCore, so MappedList is null before initialization, and it is also
        /// null when the list returned by CreateElements does not implement IMappedList.
        /// </summary>
        internal IList<ChartElement> InnerElements;
        public DiagramItemCollection Items {
            get { return items; }
        }
        public System.Collections.ObjectModel.ObservableCollection<XRChartElementDiagramItem> Elements { get; private set; }
        internal protected override IList<DiagramItem> NestedItems {
            get { return items; }
        }
        ICollectionWithStorage IMappedContainer.Collection {
            get { return (ICollectionWithStorage)Elements; }
        }
        IMappedList IMappedContainer.MappedList { get { return InnerElements as IMappedList; } }
        protected XRChartElementDiagramContainer() {
            this.items = CreateDiagramItemCollection();
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            // Order matters: InnerElements must exist before Elements is created over it, and
            // Elements must exist before BindDiagramItems links it to Items.
            this.InnerElements = CreateElements();
            this.Elements = XRObjectModelCollection<XRChartElementDiagramItem>.Create(InnerElements, Chart.Factory);
            BindDiagramItems(Elements, Items, false, false);
        }
        /// <summary>
        /// By default the container has no children; subclasses override this to supply the list
        /// that Elements is built over.
        /// </summary>
        internal virtual IList<ChartElement> CreateElements() {
            return Enumerable.Empty<ChartElement>().ToList();
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRChartElementDiagramContainerController(this);
        }
        protected class XRChartElementDiagramContainerController : XRChartElementDiagramItemController {
            public XRChartElementDiagramContainerController(XRChartElementDiagramContainer item)
                : base(item) { }
            public new XRChartElementDiagramContainer Item { get { return (XRChartElementDiagramContainer)base.Item; } }
            internal override void BeforeDelete(ITransaction transaction) {
                base.BeforeDelete(transaction);
                // Inside the transaction the first delegate finds the item and stores its child
                // indices together with the finder. The second finds the item again through that
                // finder, restores the indices and returns the finder.
                transaction.Execute(Item.GetFinder(), x => {
                    var map = DiagramItemIndicesHelper.Store(x.FindItem());
                    return new {
                        ItemFinder = x,
                        Map = map,
                    };
                }, x => {
                    DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
                    return x.ItemFinder;
                });
            }
            internal override Func<IDiagramItem> CustomStore() {
                var chartFinder = Item.Chart.GetFinder();
                // The element clone and index map are taken at store time, while the chart item is
                // located again by its finder only when the returned function runs. The function
                // then builds a fresh diagram item from the snapshot and restores its child
                // indices.
                var storedObject = (ChartElement)Item.XRObject.Clone();
                var indexMap = DiagramItemIndicesHelper.Store(Item);
                return () => {
                    var instance = ((XRChartDiagramItem)chartFinder.FindItem()).ItemFactory(storedObject);
                    DiagramItemIndicesHelper.Restore(instance, indexMap);
                    return instance;
                };
            }
        }
    }
}
