/*
 * Acts as the diagram item for a DetailReportBand. During initialization it makes sure the band
 * holds a Detail or VerticalDetail band. It then binds the Level, DataSource and DataMember
 * dependency properties one-way back to the band, so designer edits land on the report object, and
 * exposes them in the property grid. Its child list merges a newly built VerticalBandsContainer
 * with the ordinary bands, ordered through BandsOrderingHelper. Sync records the current
 * DataSource and DataMember in a transaction and passes that transaction on to the nested syncable
 * items. The nested controller limits which children are accepted and turns off the ruler and
 * bottom-edge resizing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class DetailReportBandDiagramItem : BandDiagramItem, ISupportSyncProperties {
        /// <summary>
        /// Property names are resolved once here and reused as the keys under which Sync records
        /// changes.
        /// </summary>
        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName<IDataContainerBase, object>(x => x.DataSource);
        static readonly string nameofDataMember = ExpressionHelper.GetPropertyName<IDataContainerBase, string>(x => x.DataMember);
        public static readonly DependencyProperty DataSourceProperty;
        public static readonly DependencyProperty DataMemberProperty;
        /// <summary>
        /// Each property raises PropertyChanged when it changes; DataSource defaults to null and
        /// DataMember to an empty string.
        /// </summary>
        static DetailReportBandDiagramItem() {
            DependencyPropertyRegistrator<DetailReportBandDiagramItem>.New()
                .Register(d => d.DataSource, out DataSourceProperty, null, d =>
                    d.RaisePropertyChanged(() => d.DataSource)
                )
                .Register(d => d.DataMember, out DataMemberProperty, string.Empty, d =>
                    d.RaisePropertyChanged(() => d.DataMember)
                )
            .OverrideDefaultStyleKey();
        }

        public DetailReportBandDiagramItem() {
            SetBandKind(BandKind.DetailReport);
        }

        public new DetailReportBand XRObject { get { return (DetailReportBand)base.XRObject; } }

        /// <summary>
        /// Order matters: the detail bands are ensured before base initialization, and Level is
        /// bound afterwards. Current values are read before the OneWayToSource bindings are set,
        /// because setting a binding can push the properties' defaults into the band; the values
        /// are then assigned back, so the band keeps its data settings.
        /// </summary>
        protected override void InitializeCore() {
            InitializeBands();
            base.InitializeCore();
            BindDetailReport();

            object dataSource = XRObject.DataSource;
            string dataMember = XRObject.DataMember;
            SetBinding(DataSourceProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataSource)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = dataSource });
            SetBinding(DataMemberProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataMember)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = dataMember });
            DataSource = dataSource;
            DataMember = dataMember;
        }
        /// <summary>
        /// If there are no vertical bands and no Detail band, a DetailBand is added. If vertical
        /// bands exist but there is no VerticalDetail band, a VerticalDetailBand is added.
        /// Otherwise nothing changes.
        /// </summary>
        void InitializeBands() {
            if(!XRObject.VerticalBands.Any() && XRObject.Bands[BandKind.Detail] == null)
                XRObject.Bands.Add(new DetailBand());
            else if(XRObject.VerticalBands.Any() && XRObject.Bands[BandKind.VerticalDetail] == null)
                XRObject.Bands.Add(new VerticalDetailBand());
        }
        /// <summary>
        /// Left empty, so the base controls-container setup does not run for this band.
        /// </summary>
        protected internal override void InitializeControlsContainer() {
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new DetailReportBandController(this);
        }
        /// <summary>
        /// Adds Level, DataSource and DataMember to the editable properties, with DataMember shown
        /// through a data-member converter.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .InjectProperty(XRDiagramItemProperties.LevelProperty, ExpressionHelper.GetPropertyName<DetailReportBand, int>(x => x.Level))
                .InjectProperty(new PropertyDescriptorWrapper(DependencyPropertyDescriptor.FromProperty(DataSourceProperty, typeof(DetailReportBandDiagramItem))), null)
                .InjectProperty(ConvertablePropertyDescriptor.Create(DataMemberProperty, new UserDesigner.Native.PropertyConverters.DataMemberPropertyConverter()), null);
        }
        protected internal override IEnumerable<PropertyDescriptor> InjectBandProperties(IEnumerable<PropertyDescriptor> baseProperties) {
            // Adds only DetailCountAtDesignTime as a band-specific property.
            return baseProperties.InjectProperty(this, x => x.DetailCountAtDesignTime);
        }
        protected internal override IEnumerable<PropertyDescriptor> InjectAdditionalProperties(IEnumerable<PropertyDescriptor> baseProperties) {
            // No additional properties are injected.
            return baseProperties;
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new DetailReportBandSmartTagViewModel(reportModel);
        }
        protected override IList<XRControl> GetComponentCollection() {
            // The child list is one slot holding a new VerticalBandsContainer initialized from
            // this band, joined with the ordinary bands. That slot throws NotSupportedException if
            // something tries to replace it. The combined list is then sorted by the ordered band
            // index, computed against the whole list.
            IList<Band> orderedBands = new XtraReportDiagramItem.OrdinaryBandsCollectionWrapper(XRObject.Bands);
            VerticalBandsContainer verticalBandContainer = new VerticalBandsContainer();
            verticalBandContainer.Initialize(XRObject);
            var allBands = ListAdapter<XRControl>.FromTwoLists<Band>(
                ListAdapter<XRControl>.FromObject(() => verticalBandContainer, x => { throw new NotSupportedException(); }),
                orderedBands, x => false);
            var lst = ListAdapter<XRControl>.FromUnsortedList(allBands, x => BandsOrderingHelper.GetOrderedBandIndex2(XRObject, (Band)x, allBands.Cast<Band>().ToList()));
            return lst;
        }
        void BindDetailReport() {
            DetailReportBand detailReport = XRObject;
            int level = detailReport.Level;
            // This follows the same pattern as InitializeCore: the level is captured before
            // binding and assigned afterwards, so binding does not overwrite it.
            BindingOperations.SetBinding(this, LevelProperty, new Binding("Level") { Source = detailReport, Mode = BindingMode.OneWayToSource, FallbackValue = level });
            Level = level;
        }

        void ISupportSyncProperties.Sync(ITransaction transaction) {
            // The band's own current values are re-recorded as property changes in the given
            // transaction, and then each item enumerated from the band syncs with the same
            // transaction.
            Report.MakeChanges(transaction, changes => {
                changes.SetProperty(XRObject, nameofDataSource, XRObject.DataSource);
                changes.SetProperty(XRObject, nameofDataMember, (object)XRObject.DataMember);
            });
            XRObject.EnumerateSupportSyncProperties(Report.Factory).ForEach(x => x.Sync(transaction));
        }
        public object DataSource {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public string DataMember {
            get { return (string)GetValue(DataMemberProperty); }
            set { SetValue(DataMemberProperty, value); }
        }

        /// <summary>
        /// Controls editing rules for the detail report band in the diagram.
        /// </summary>
        protected class DetailReportBandController : BandDiagramItemController {
            public DetailReportBandController(BandDiagramItem item) : base(item) { }
            /// <summary>
            /// No ruler adorner is created for this band.
            /// </summary>
            protected override bool NeedToCreateRulerAdorner() {
                return false;
            }
            internal override bool CanDeleteCore() {
                // Deletion is always allowed.
                return true;
            }
            internal override bool CanAddItemsCore(IEnumerable<IDiagramItem> items) {
                // Accepts only band items and vertical band containers, and the base check must
                // also pass.
                return items.All(x => x is BandDiagramItem || x is VerticalBandsContainerDiagramItem) && base.CanAddItemsCore(items);
            }
            internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
                // The bottom edge cannot be dragged to resize; other sides use the base behavior.
                if(side == Side.Bottom)
                    return AdjustBoundaryBehavior.None;
                return base.GetAdjustBoundaryBehavior(side);
            }
        }
    }
}
