/*
 * Wraps a selection model as a custom type descriptor for the property grid, filtering the model's
 * properties by a show mode fixed at construction. Common shows properties without
 * ExpressionPropertyAttribute, Expressions shows those with it, and Favorites shows those carrying
 * FavoriteAttribute. The selector relays the model's PropertyChanged events and forwards
 * RaisePropertyChanged to the model. UnSubscribeFromPropertiesChanged detaches the handler added
 * in the constructor. CustomContext is a minimal ITypeDescriptorContext that carries an instance
 * and a descriptor and serves as its own container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.PropertyGrid;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class PropertiesSelector : CustomTypeDescriptorBase, IRaisePropertyChangedMultiModel {
        readonly PropertiesShowMode showMode;
        readonly XtraReportDiagramItem rootItem;

        public PropertiesSelector(IRaisePropertyChangedMultiModel selectionModel, PropertiesShowMode showMode, XtraReportDiagramItem rootItem) {
            this.rootItem = rootItem;
            SelectionModel = selectionModel;
            this.showMode = showMode;
            // Subscribes only when the model implements INotifyPropertyChanged. Until
            // UnSubscribeFromPropertiesChanged runs, the model's event keeps a reference to this
            // selector.
            if(selectionModel is INotifyPropertyChanged)
                (selectionModel as INotifyPropertyChanged).Do(x => x.PropertyChanged += OnPropertyChanged);
        }

        internal IRaisePropertyChangedMultiModel SelectionModel { get; }
        public XtraReportDiagramItem RootItem {
            get { return rootItem; }
        }

        public IPropertiesProvider PropertiesProvider {
            get { return SelectionModel.PropertiesProvider; }
        }
        /// <summary>
        /// The attributes argument is ignored; filtering depends only on the show mode.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            switch(showMode) {
                case PropertiesShowMode.Common:
                    return GetCommonProperties();
                case PropertiesShowMode.Favorites:
                    return GetFavoriteProperties();
                case PropertiesShowMode.Expressions:
                    return GetExpressionProperties();
                default:
                    // Any other PropertiesShowMode value throws, so a new mode needs its own case
                    // here.
                    throw new InvalidOperationException();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // The model's own sender and arguments are passed on unchanged, not this selector.
            PropertyChanged?.Invoke(sender, e);
        }
        public void RaisePropertyChanged(string propertyName) {
            // Raising goes to the model. Listeners on this selector hear of it only through the
            // relayed event, and only when the model implements INotifyPropertyChanged.
            SelectionModel.RaisePropertyChanged(propertyName);
        }

        internal void UnSubscribeFromPropertiesChanged() {
            (SelectionModel as INotifyPropertyChanged).Do(x => x.PropertyChanged -= OnPropertyChanged);
        }

        PropertyDescriptorCollection GetCommonProperties() {
            // Reads PropertiesProvider.Properties afresh on each call, so the result follows the
            // current selection. Common and Expressions split the set into two disjoint parts,
            // while a favorite property can appear in Favorites and in one of the other two.
            var properties =
                PropertiesProvider.Properties.Cast<PropertyDescriptor>()
                    .Where(x => !x.Attributes.OfType<ExpressionPropertyAttribute>().Any())
                    .ToArray();
            return new PropertyDescriptorCollection(properties);
        }

        PropertyDescriptorCollection GetFavoriteProperties() {
            // Selects by FavoriteAttribute alone, so expression properties marked as favorite are
            // included here.
            var properties =
                PropertiesProvider.Properties.Cast<PropertyDescriptor>()
                    .Where(x => x.Attributes.OfType<FavoriteAttribute>().Any())
                    .ToArray();
            return new PropertyDescriptorCollection(properties);
        }

        PropertyDescriptorCollection GetExpressionProperties() {
            var properties =
                PropertiesProvider.Properties.Cast<PropertyDescriptor>()
                    .Where(x => x.Attributes.OfType<ExpressionPropertyAttribute>().Any())
                    .ToArray();
            return new PropertyDescriptorCollection(properties);
        }
    }

    /// <summary>
    /// Only Instance, PropertyDescriptor and the Container link return values. Container returns
    /// this object itself.
    /// </summary>
    sealed class CustomContext : System.ComponentModel.ITypeDescriptorContext, IContainer {
        readonly object instance;
        readonly PropertyDescriptor descriptor;

        public CustomContext(object instance, PropertyDescriptor descriptor) {
            this.instance = instance;
            this.descriptor = descriptor;
        }

        ComponentCollection IContainer.Components {
            // Every IContainer member and Dispose throw NotImplementedException, so callers must
            // not enumerate, add to, remove from or dispose this container.
            get { throw new NotImplementedException(); }
        }

        IContainer ITypeDescriptorContext.Container {
            get { return this; }
        }

        object ITypeDescriptorContext.Instance {
            get { return instance; }
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor {
            get { return descriptor; }
        }

        void IContainer.Add(IComponent component) {
            throw new NotImplementedException();
        }

        void IContainer.Add(IComponent component, string name) {
            throw new NotImplementedException();
        }

        void IDisposable.Dispose() {
            throw new NotImplementedException();
        }

        object IServiceProvider.GetService(Type serviceType) {
            // Returns null for every service type.
            return null;
        }

        void ITypeDescriptorContext.OnComponentChanged() {
        }

        /// <summary>
        /// Returning false reports that the component cannot be changed, as the
        /// ITypeDescriptorContext contract defines. OnComponentChanged above does nothing.
        /// </summary>
        bool ITypeDescriptorContext.OnComponentChanging() {
            return false;
        }

        void IContainer.Remove(IComponent component) {
            throw new NotImplementedException();
        }
    }
}
