// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: selection models made for given items, and the property
// actions the surface hands them), written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    /// <summary>How a selection model for some items is made: its model type, the transaction it works in, and the properties of each component.</summary>
    public sealed class MultiModelContext<TBase, TItem> {
        public MultiModelContext(object owner, Func<IMultipleItemsActions> getActions, Func<TBase, IItemFinder<TBase>> getFinder, Func<TBase, TItem> getComponent,
            Type modelType, Type toolsModelType, TransactionWithContext transaction,
            Func<object, object, ITypeDescriptorContext, TypeConverter, Attribute[], IEnumerable<PropertyDescriptor>> getProperties) {
            Owner = owner; GetActions = getActions; GetFinder = getFinder; GetComponent = getComponent;
            ModelType = modelType; ToolsModelType = toolsModelType; Transaction = transaction; GetProperties = getProperties;
        }
        public object Owner { get; private set; }
        public Func<IMultipleItemsActions> GetActions { get; private set; }
        public Func<TBase, IItemFinder<TBase>> GetFinder { get; private set; }
        public Func<TBase, TItem> GetComponent { get; private set; }
        public Type ModelType { get; private set; }
        public Type ToolsModelType { get; private set; }
        public TransactionWithContext Transaction { get; private set; }
        public Func<object, object, ITypeDescriptorContext, TypeConverter, Attribute[], IEnumerable<PropertyDescriptor>> GetProperties { get; private set; }
    }
    public static class MultiPropertyHelper {
        /// <summary>A selection model of the context's model type over the items; its properties are those the context gives for the main component.</summary>
        public static IMultiModel CreateMultimodel<TBase, TItem>(TBase mainComponent, IEnumerable<TBase> items, MultiModelContext<TBase, TItem> context) {
            var list = items.ToArray();
            var model = (IMultiModel)Activator.CreateInstance(context.ModelType.MakeGenericType(typeof(TBase)), new object[] { list });
            var provider = new PropertiesProvider<TBase, TItem>(mainComponent, list, context.GetComponent,
                new PropertyDescriptorCollection(context.GetProperties(context.Owner, context.GetComponent(mainComponent), null, null, null).ToArray()));
            model.GetType().GetProperty("PropertiesProvider").SetValue(model, provider);
            return model;
        }
    }
    /// <summary>Sets and resets properties of several items through the property actions, inside the root transaction or as one step of the surface.</summary>
    public class DiagramMultipleItemsActions : IMultipleItemsActions {
        readonly IDiagramControl diagram;
        public DiagramMultipleItemsActions(IDiagramControl diagram) { this.diagram = diagram; }
        public void ExecuteTransactionAction(TransactionWithContext rootTransaction, Action<ITransaction> transactionAction) { SelectionActions.Execute(diagram, transactionAction, TransactionContext.Modify, rootTransaction); }
        public void SetPropertyValues<TRoot, T>(TransactionWithContext rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            ExecuteTransactionAction(rootTransaction, t => PropertyActions.SetMultipleItemsPropertyValues(t, components, property, values, getFinder, getComponent));
        }
        public void ResetPropertyValues<TRoot, T>(TransactionWithContext rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            ExecuteTransactionAction(rootTransaction, t => PropertyActions.ResetMultipleItemsPropertyValues(t, components, property, getFinder, getComponent));
        }
    }
}

namespace DevExpress.Xpf.Diagram {
    public partial class DiagramController {
        /// <summary>The actions that set properties of several selected items (allowMerge: successive changes may merge into one undo step).</summary>
        public IMultipleItemsActions GetMultipleItemsActions(bool allowMerge) { return CreateMultipleItemsActions(allowMerge); }
        protected internal virtual IMultipleItemsActions CreateMultipleItemsActions(bool allowMerge) { return new DiagramMultipleItemsActions(Diagram); }
        /// <summary>The properties of the component as its converter (or its type) gives them.</summary>
        public IEnumerable<PropertyDescriptor> GetProxyDescriptors(object owner, object component, Func<object, object> getComponent, ITypeDescriptorContext context, TypeConverter converter, Attribute[] attributes) {
            object target = getComponent(component);
            var properties = converter != null && converter.GetPropertiesSupported(context) ? converter.GetProperties(context, target, attributes) : TypeDescriptor.GetProperties(target, attributes);
            return properties == null ? Enumerable.Empty<PropertyDescriptor>() : properties.Cast<PropertyDescriptor>();
        }
    }
}
