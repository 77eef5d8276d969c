/*
 * Applies component additions, removals and property changes to a report's diagram model as steps
 * of a shared transaction. A property set uses the diagram item's editable descriptor when one
 * matches by name, and otherwise uses TypeDescriptor on the raw object. Component values are
 * captured as finders for the target, the new value and the old value; the set and restore steps
 * look the objects up through these finders when they run. The service records whether a
 * DataSource, DataMember or DataAdapter property was touched, and in that case Dispose adds one
 * transaction step that refreshes the report's data sources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRChangeService : IXRChangeService, IDisposable {
        const string PropertyNotBelongErrorFormat = "The {0} property does not belong to the component.";
        /// <summary>
        /// Names of the IDataContainer members whose change marks the data sources for refresh on
        /// Dispose.
        /// </summary>
        static readonly string[] dataSourcePropertyNames = new[] {
            ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataSource),
            ExpressionHelper.GetPropertyName<IDataContainer, string>(x => x.DataMember),
            ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataAdapter)
        };
        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataSource);
        /// <summary>
        /// Per-property conversions applied before a diagram-item descriptor is used. For
        /// ForeColor, a System.Drawing.Color is passed through WinFontHelper.ColorToColor, and any
        /// other value is returned unchanged.
        /// </summary>
        static readonly Dictionary<string, Func<object, object>> propertyNameToConvertActionMap =
            new Dictionary<string, Func<object, object>> { {
                "ForeColor", x => {
                    return x is System.Drawing.Color ? WinFontHelper.ColorToColor((System.Drawing.Color)x) : x;
                }
            }
        };

        /// <summary>
        /// Captures what one component-valued set needs: finders for the target, the new value and
        /// the old value, plus the descriptor used in both directions.
        /// </summary>
        class ComponentSetPropertyState {
            public readonly IItemFinder<object> ComponentFinder;
            public readonly IItemFinder<object> NewValueFinder;
            public readonly IItemFinder<object> OldValueFinder;
            public readonly PropertyDescriptor PropertyDescriptor;

            public ComponentSetPropertyState(IItemFinder<object> componentFinder, IItemFinder<object> newValueFinder, IItemFinder<object> oldValueFinder, PropertyDescriptor propertyDescriptor) {
                ComponentFinder = componentFinder;
                NewValueFinder = newValueFinder;
                OldValueFinder = oldValueFinder;
                PropertyDescriptor = propertyDescriptor;
            }
        }

        readonly XtraReportDiagramItem reportModel;
        /// <summary>
        /// Created on first use, which happens only when a chart's DataSource is set.
        /// </summary>
        readonly Lazy<AffectsSeriesDataMemberAction> dataMembersManager;
        /// <summary>
        /// Sticky flag: once true, it stays true for the service's lifetime.
        /// </summary>
        bool dataSourcePropertiesChanged;

        public XRChangeService(XtraReportDiagramItem reportModel, ITransaction transaction) {
            Guard.ArgumentNotNull(reportModel, "reportModel");
            Guard.ArgumentNotNull(transaction, "transaction");
            this.reportModel = reportModel;
            Transaction = transaction;
            dataMembersManager = new Lazy<AffectsSeriesDataMemberAction>();
        }
        #region IXRChangeService
        public ITransaction Transaction { get; private set; }
        public void RemoveItem(IComponent component) {
            Guard.ArgumentNotNull(component, "component");
            var item = reportModel.Factory.GetModel(component);
            AddRemoveDiagramItemActions.RemoveItem(Transaction, item);
        }
        public void AddItem(IComponent component, IComponent owner = null) {
            Guard.ArgumentNotNull(component, "component");
            var componentModel = reportModel.Factory.GetModel(component);
            // A null owner, or the report itself as owner, makes the report's own diagram item the
            // parent.
            var ownerDiagramItem = (owner == null || owner is XtraReport) ? (IDiagramItem)reportModel : reportModel.Factory.GetModel(owner);
            // For report controls other than pivot grid fields, the diagram's insert-target search
            // chooses the parent, offsetting from the centre of the owner's bounds. Single()
            // requires exactly one result. A null search result leaves the owner null, so the next
            // check throws.
            if(component is XRControl && !(component is XRPivotGridField))
                ownerDiagramItem = reportModel.Diagram.FindInsertTarget(new IDiagramItem[] { ownerDiagramItem }, new[] { componentModel }, new[] { componentModel }, null, r => new OffSetData(new Point(), ownerDiagramItem.DiagramBounds().GetCenter()), ItemsActionSource.Command, false).With(x => x.Single().NewParent);
            if(ownerDiagramItem == null) throw new InvalidOperationException();
            AddRemoveDiagramItemActions.AddItem(Transaction, componentModel, ownerDiagramItem);
        }
        /// <summary>
        /// This overload skips the descriptor search and always takes the finder-based component
        /// path.
        /// </summary>
        public void SetProperty(object component, string propertyName, IComponent value) {
            SetPropertyComponent(component, propertyName, value);
        }
        public void SetProperty(object component, string propertyName, object value) {
            Guard.ArgumentNotNull(component, "component");
            Guard.ArgumentIsNotNullOrEmpty(propertyName, "propertyName");
            // Component values are sent to the finder-based path before any descriptor search.
            if(value is IComponent) {
                SetPropertyComponent(component, propertyName, value);
                return;
            }
            IDiagramItem diagramItem = GetDiagramItem(component);
            if(diagramItem != null) {
                // FindPropertyDescriptor may replace value. For example, a System.Drawing.Color
                // passed for ForeColor is converted before it is used here.
                PropertyDescriptor propertyDescriptor = FindPropertyDescriptor(diagramItem, propertyName, ref value);
                if(propertyDescriptor != null) {
                    // A chart's DataSource change is handed, together with the transaction, to the
                    // lazily created AffectsSeriesDataMemberAction instead of going through a
                    // plain property set.
                    if(diagramItem is XRChartDiagramItem && propertyName == nameofDataSource) {
                        dataMembersManager.Value.SetDataSourceProperty(Transaction, diagramItem, propertyDescriptor, value);
                        UpdateDataSourcePropertiesChanged(propertyName);
                        return;
                    }
                    // If the property currently holds a component, the set takes the finder-based
                    // path even though the new value is not a component, for example null.
                    if(ValueIsIComponent(diagramItem, propertyDescriptor)) {
                        SetPropertyComponent(component, propertyName, value);
                        return;
                    }
                    UpdateDataSourcePropertiesChanged(propertyName);
                    PropertyActions.SetProperty(Transaction, value, diagramItem, propertyDescriptor, x => x.GetFinder());
                    return;
                }
            }
            // Fallback when there is no diagram item or no matching editable descriptor: the
            // property is looked up on the raw object, and a missing property throws
            // ArgumentException with the formatted message.
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            if(property == null) throw new ArgumentException(string.Format(PropertyNotBelongErrorFormat, propertyName), "propertyName");
            if(ValueIsIComponent(component, property)) {
                // Re-enters through the IComponent overload so the old and new values are tracked
                // by finders.
                SetProperty(component, propertyName, (IComponent)value);
                return;
            }
            UpdateDataSourcePropertiesChanged(propertyName);
            // GetFinder<object> is passed so the raw component can be located again when the step
            // runs.
            PropertyActions.SetProperty(Transaction, value, component, property, GetFinder<object>);
        }
        void SetPropertyComponent(object component, string propertyName, object value) {
            Guard.ArgumentNotNull(component, "component");
            Guard.ArgumentIsNotNullOrEmpty(propertyName, "propertyName");
            ComponentSetPropertyState state = PrepareStateForComponentSetPropertyChanging(component, propertyName, value);
            UpdateDataSourcePropertiesChanged(propertyName);
            // SetValue writes the new value and RestoreValue writes the old one; each resolves the
            // target and the value through finders at the moment the transaction invokes it.
            Transaction.Execute(state, SetValue, RestoreValue);
        }
        static ComponentSetPropertyState SetValue(ComponentSetPropertyState state) {
            object component = state.ComponentFinder.FindItem();
            object newValue = state.NewValueFinder.FindItem();
            state.PropertyDescriptor.SetValue(component, newValue);
            return state;
        }
        static ComponentSetPropertyState RestoreValue(ComponentSetPropertyState state) {
            object component = state.ComponentFinder.FindItem();
            object oldValue = state.OldValueFinder.FindItem();
            state.PropertyDescriptor.SetValue(component, oldValue);
            return state;
        }
        /// <summary>
        /// Prefers the diagram item's editable descriptor and reads the old value from the diagram
        /// item. Otherwise it reads the old value from the raw component through TypeDescriptor.
        /// The new-value finder is built first, from the value exactly as passed.
        /// </summary>
        ComponentSetPropertyState PrepareStateForComponentSetPropertyChanging(object component, string propertyName, object value) {
            var valueFinder = GetFinder(value);
            var diagramItem = this.GetDiagramItem(component);
            if(diagramItem != null) {
                var diagramItemFinder = diagramItem.GetFinder();
                // castedValue only fills the ref parameter; the conversion result is discarded and
                // the stored new value stays unconverted.
                object castedValue = null;
                var pd = FindPropertyDescriptor(diagramItem, propertyName, ref castedValue);
                if(pd != null) {
                    var oldValue = pd.GetValue(diagramItem);
                    var oldValueFinder = GetFinder(oldValue);
                    return new ComponentSetPropertyState(diagramItemFinder, valueFinder, oldValueFinder, pd);
                }
            }
            var property = TypeDescriptor.GetProperties(component)[propertyName];
            if(property == null) throw new ArgumentException(string.Format(PropertyNotBelongErrorFormat, propertyName), "propertyName");
            var componentFinder = GetFinder(component);
            var oldProperyValue = property.GetValue(component);
            var oldProperyValueFinder = GetFinder(oldProperyValue);
            return new ComponentSetPropertyState(componentFinder, valueFinder, oldProperyValueFinder, property);
        }
        void UpdateDataSourcePropertiesChanged(string propertyName) {
            // Once set, the flag is never cleared. For example, setting DataMember and then Text
            // leaves it true.
            if(!dataSourcePropertiesChanged)
                dataSourcePropertiesChanged = dataSourcePropertyNames.Contains(propertyName);
        }
        #endregion IXRChangeService
        /// <summary>
        /// Chooses how a value will be found again. Null gets a null finder and the report object a
        /// fixed finder. Lookup settings go through the parameter that owns them, and components
        /// and diagram items through their model's finder. Anything else is held directly.
        /// </summary>
        IItemFinder<T> GetFinder<T>(T value) where T : class {
            if(value == null)
                return new NullItemFinder<T>();
            if((object)reportModel.XRObject == value)
                return new FakeFinder<T>(reportModel.XRObject as T);
            if(value is StaticListLookUpSettings || value is DynamicListLookUpSettings) {
                // Lookup settings are matched by reference among the report's parameters. If no
                // parameter owns them, the code falls through to the remaining checks.
                var parameter = reportModel.XRObject.Parameters.Cast<Parameter>().FirstOrDefault(x => (object)x.LookUpSettings == value);
                if(parameter != null)
                    return new CompositeFinder<Parameter, T>(GetFinder(parameter), x => x.LookUpSettings as T);
            }
            var component = value as IComponent;
            if(component != null) {
                var model = reportModel.Factory.GetModel(component);
                return new ComponentItemFinder<T>(model);
            }
            var diagramItem = value as IDiagramItem;
            if(diagramItem != null) {
                var diagramItemFinder = diagramItem.GetFinder();
                return new CompositeFinder<IDiagramItem, T>(diagramItemFinder, x => (T)x);
            }
            return new FakeFinder<T>(value);
        }
        /// <summary>
        /// The value is converted only when the property name has an entry in the map. The result
        /// is the first editable property whose Name matches exactly, or null.
        /// </summary>
        static PropertyDescriptor FindPropertyDescriptor(IDiagramItem diagramItem, string propertyName, ref object value) {
            Func<object, object> convertAction;
            if(propertyNameToConvertActionMap.TryGetValue(propertyName, out convertAction)) {
                value = convertAction(value);
            }
            return diagramItem.Controller.GetEditablePropertiesCore().FirstOrDefault(x => x.Name == propertyName);
        }
        IDiagramItem GetDiagramItem(object component) {
            // The report object maps to the report model directly rather than through the factory;
            // a non-component yields null.
            if(reportModel.XRObject == component) return reportModel;
            var c = component as IComponent;
            return c == null ? null : reportModel.Factory.GetModel(c);
        }
        /// <summary>
        /// Adds one transaction step whose forward and reverse actions both call UpdateDataSources,
        /// so the refresh runs in either direction. Nothing is added if no data source property was
        /// set.
        /// </summary>
        public void Dispose() {
            if(dataSourcePropertiesChanged) {
                Transaction.Execute(reportModel, state => state.Do(x => { x.UpdateDataSources(); }), state => state.Do(x => { x.UpdateDataSources(); }));
            }
        }
        /// <summary>
        /// Tests the property's current value on the component, not the incoming value.
        /// </summary>
        static bool ValueIsIComponent(object component, PropertyDescriptor propertyDescriptor) {
            return propertyDescriptor.GetValue(component) is IComponent;
        }
    }
    /// <summary>
    /// Resolves a diagram item to its underlying report object each time FindItem runs. The report
    /// model yields XRObjectBase; any other item is cast to XRDiagramItem and yields XRObject.
    /// </summary>
    public class XRObjectItemFinder<T> : IItemFinder<T> {
        readonly DiagramItemFinder itemFinder;
        public XRObjectItemFinder(IDiagramItem diagramItem) {
            Guard.ArgumentNotNull(diagramItem, "diagramItem");
            var xrModel = diagramItem as IXRDiagramItem;
            if(xrModel == null) {
                // Items that do not implement IXRDiagramItem are rejected in the constructor,
                // before any lookup happens.
                throw new ArgumentException("Diagram item should implement IXRDiagramItem interface", "diagramItem");
            }
            itemFinder = diagramItem.GetFinder();
        }
        public T FindItem() {
            var item = itemFinder.FindItem();
            var xrModel = item as XtraReportDiagramItem;
            if(xrModel != null)
                return (T)xrModel.XRObjectBase;
            var model = (XRDiagramItem)item;
            return (T)model.XRObject;
        }
    }

    /// <summary>
    /// Exception that records a report source string, which must be non-null, together with a
    /// ShowError flag that starts as true.
    /// </summary>
    public class ReportLoadingException : Exception {
        private readonly string reportSource;

        public bool ShowError { get; set; }

        public ReportLoadingException(string message, string reportSource)
            : this(message, reportSource, null)
        { }

        public ReportLoadingException(string message, string reportSource, Exception innerException)
            : base(message, innerException)
        {
            Guard.ArgumentNotNull(reportSource, "reportSource");
            ShowError = true;
            this.reportSource = reportSource;
        }
    }
}
