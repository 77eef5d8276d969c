/*
 * Adds a component created by the data-source wizard to the report designer and assigns it to a
 * target object. AddNewDataSource passes the printing system to the component's
 * connection-provider service and gives it a valid name. It then, within one history transaction,
 * adds its diagram item and sets DataSource and DataMember on SelectedObject. Subclasses choose
 * that target: the diagram's selection, an object given by a collection editor, or, in the
 * report-level variant, nothing. ComponentCollectionChangedEventArgs carries a component that was
 * added or removed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Data;
using DevExpress.DataAccess;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.Native.Services;
using DevExpress.Xpf.Reports.UserDesigner.Native.Bands;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public abstract class DataSourceWizardExtensionsBase : IDataSourceWizardExtensions
    {
        readonly XtraReportDiagramItem reportModel;
        /// <summary>
        /// The names come from IDataContainerBase so that they match the property-descriptor keys
        /// looked up in SetDataSourceProperties.
        /// </summary>
        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName<IDataContainerBase, object>(x => x.DataSource);
        static readonly string nameofDataMember = ExpressionHelper.GetPropertyName<IDataContainerBase, string>(x => x.DataMember);

        protected XtraReportDiagramItem ReportModel { get { return this.reportModel; } }
        protected abstract object SelectedObject { get; }

        protected DataSourceWizardExtensionsBase(XtraReportDiagramItem reportModel)
        {
            this.reportModel = reportModel;
        }
        public void AddNewDataSource(object source)
        {
            var component = source as IComponent;
            // Anything that is not an IComponent is ignored.
            if(component == null) return;
            IServiceContainer serviceContainer = component as IServiceContainer;
            // Runs only when the component is an IServiceContainer. It passes the report's
            // PrintingSystem to OptionalReplaceService for IConnectionProviderService.
            serviceContainer.Do(x => x.OptionalReplaceService<IConnectionProviderService>(ReportModel.XRObject.PrintingSystem));

            IDataComponent dataComponent = component as IDataComponent;
            // A new valid name is given only under a DesignSite.DesignerHost. Under any other
            // host, the component keeps its current name.
            if(dataComponent != null && ReportModel.DesignerHost is DesignSite.DesignerHost)
                dataComponent.Name = ((DesignSite.DesignerHost)this.ReportModel.DesignerHost).CreateValidName(dataComponent.GetType());

            XRDiagramControl diagram = this.ReportModel.Diagram;
            // A History transaction wraps adding the item and setting properties, so both become
            // one step in the history.
            SelectionActions.Execute(diagram, t => AddDataSource(t, component),
                TransactionContext.History, null);
        }
        void AddDataSource(ITransaction transaction, IComponent dataSource)
        {
            // The component is marked as new before its diagram model is fetched from the factory.
            this.ReportModel.Factory.MarkAsNew(dataSource);
            var item = (XRComponentDiagramItemBase)this.ReportModel.Factory.GetModel(dataSource);
            // The item is added in a background-context transaction linked to the outer one passed
            // in.
            SelectionActions.Execute(this.ReportModel.Diagram, t =>
                AddRemoveDiagramItemActions.AddItem(t, item, this.ReportModel), TransactionContext.History,
                new TransactionWithContext(transaction, TransactionContext.BackgroundTransaction));
            // Properties are set only after the item exists, within the same outer transaction.
            SetDataSourceProperties(transaction, dataSource);
        }
        protected internal virtual void SetDataSourceProperties(ITransaction transaction, IComponent dataSource)
        {
            var propertyDescriptors = PropertyDescriptorHelper.GetPropertyDescriptors(SelectedObject);
            var propertyDs = propertyDescriptors[nameofDataSource];
            // Skipped when the target has no DataSource property. The finder always resolves to
            // SelectedObject.
            propertyDs.Do(property => PropertyActions.SetProperty(transaction, dataSource, SelectedObject, property,
                x => new FakeFinder<object>(SelectedObject)));
            var dataComponent = dataSource as IDataComponent;
            // DataMember is copied from the component only when it is an IDataComponent.
            if (dataComponent != null)
            {
                var propertyDm = PropertyDescriptorHelper.GetPropertyDescriptors(SelectedObject)[nameofDataMember];
                propertyDm.Do(property => PropertyActions.SetProperty(transaction, dataComponent.DataMember,
                    SelectedObject, property, x => new FakeFinder<object>(SelectedObject)));
            }
            var multiModel = SelectedObject as IMultiModel;
            // For a multi-model target, the underlying item is synced when it supports
            // ISupportSyncProperties.
            if (multiModel != null)
                this.SyncDataSourceToNestedComponentsSafe(multiModel.GetUnderlyingItem() as ISupportSyncProperties, transaction);
        }
        private void SyncDataSourceToNestedComponentsSafe(ISupportSyncProperties selectedObject, ITransaction transaction)
        {
            if (selectedObject != null)
                selectedObject.Sync(transaction);
        }
        internal static IDiagramItem GetOwnerByType(IDiagramItem diagramItem, Type dataContainerType)
        {
            // Uses an exact type match, so a derived type does not stop the climb up the parent
            // items.
            if (diagramItem.GetType() == dataContainerType)
                return diagramItem;

            return GetOwnerByType(diagramItem.ParentItem(), dataContainerType);
        }
    }
    public class DataSourceWizardExtensions : DataSourceWizardExtensionsBase
    {
        public DataSourceWizardExtensions(XtraReportDiagramItem reportModel)
            : base(reportModel)
        {
        }
        protected override object SelectedObject
        {
            // The target is the diagram's current selection model.
            get { return this.ReportModel.Diagram.SelectionModel; }
        }
    }
    public class CollectionEditorsDataSourceWizardExtensions : DataSourceWizardExtensionsBase
    {
        readonly object selectedObject;
        public CollectionEditorsDataSourceWizardExtensions(XtraReportDiagramItem reportModel, object selectedObject)
            : base(reportModel)
        {
            this.selectedObject = selectedObject;
        }

        protected override object SelectedObject
        {
            get { return this.selectedObject; }
        }
    }
    public class ReportDataSourceWizardExtensions : DataSourceWizardExtensionsBase
    {
        public ReportDataSourceWizardExtensions(XtraReportDiagramItem reportModel)
            : base(reportModel)
        {
        }
        /// <summary>
        /// Left empty, so the report-level wizard adds the component without assigning it to any
        /// object.
        /// </summary>
        protected internal override void SetDataSourceProperties(ITransaction transaction, IComponent dataSource)
        {
        }
        protected override object SelectedObject
        {
            get { return this.ReportModel.Diagram.SelectionModel; }
        }
    }
    public class ComponentCollectionChangedEventArgs : EventArgs
    {
        public IComponent Component { get; private set; }
        public CollectionChangedAction Action { get; private set; }

        public ComponentCollectionChangedEventArgs(IComponent component, CollectionChangedAction action)
        {
            Guard.ArgumentNotNull(component, "component");
            // Only Add or Remove are accepted as actions, and a null component is rejected.
            Guard.ArgumentMatch(action, "action", x => x == CollectionChangedAction.Add || x == CollectionChangedAction.Remove);
            Component = component;
            Action = action;
        }
    }
}
