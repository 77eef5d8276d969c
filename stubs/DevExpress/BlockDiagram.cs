// Stand-in for DevExpress (Diagram, Core area), written from 002's calls.
using System;
using System.ComponentModel;

namespace DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor {
    /// <summary>A property of T read and written on the object that getSource picks from the component.</summary>
    public class ProxyPropertyDescriptorCore<T> : PropertyDescriptorWrapper {
        readonly Func<T, object> getSource;
        public ProxyPropertyDescriptorCore(PropertyDescriptor property, Func<T, object> getSource) : base(property) { this.getSource = getSource; }
        public override Type ComponentType { get { return typeof(T); } }
        public override object GetValue(object component) { return base.GetValue(getSource((T)component)); }
        public override void SetValue(object component, object value) { base.SetValue(getSource((T)component), value); }
        public override bool CanResetValue(object component) { return base.CanResetValue(getSource((T)component)); }
        public override void ResetValue(object component) { base.ResetValue(getSource((T)component)); }
        public override bool ShouldSerializeValue(object component) { return base.ShouldSerializeValue(getSource((T)component)); }
    }
    public sealed partial class ProxyPropertyDescriptor {
        /// <summary>The same descriptor, named through the class (callers write ProxyPropertyDescriptor.ProxyPropertyDescriptorCore).</summary>
        public class ProxyPropertyDescriptorCore<T> : global::DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor.ProxyPropertyDescriptorCore<T> {
            public ProxyPropertyDescriptorCore(PropertyDescriptor property, Func<T, object> getSource) : base(property, getSource) { }
        }
    }
}
namespace DevExpress.Xpf.Diagram {
    public partial class DiagramItemController {
        /// <summary>Called when a nested item changed; containers re-layout here.</summary>
        internal virtual void ChildChanged(DevExpress.Diagram.Core.IDiagramItem child, DevExpress.Diagram.Core.Native.ItemChangedKind kind) { }
    }
}
namespace DevExpress.Diagram.Core.Native {
    /// <summary>How items are added to and removed from a collection inside an undoable transaction.</summary>
    public interface IAddRemoveActions {
        void RemoveItem<T>(DevExpress.Utils.ITransaction transaction, IItemFinder<System.Collections.Generic.IList<T>> owner, int index);
        void InsertItem<T>(DevExpress.Utils.ITransaction transaction, IItemFinder<System.Collections.Generic.IList<T>> owner, T item, int index);
    }
}
namespace DevExpress.Diagram.Core.Native {
    /// <summary>A type converter that hands every call to another converter, with the context the wrapper picks.</summary>
    public abstract class TypeConverterWrapper : TypeConverter {
        protected abstract TypeConverter BaseConverter { get; }
        protected virtual ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) { return context; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return BaseConverter.CanConvertFrom(GetWrapperContext(context), sourceType); }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return BaseConverter.CanConvertTo(GetWrapperContext(context), destinationType); }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) { return BaseConverter.ConvertFrom(GetWrapperContext(context), culture, value); }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) { return BaseConverter.ConvertTo(GetWrapperContext(context), culture, value, destinationType); }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return BaseConverter.GetPropertiesSupported(GetWrapperContext(context)); }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) { return BaseConverter.GetProperties(GetWrapperContext(context), value, attributes); }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return BaseConverter.GetStandardValuesSupported(GetWrapperContext(context)); }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return BaseConverter.GetStandardValuesExclusive(GetWrapperContext(context)); }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return BaseConverter.GetStandardValues(GetWrapperContext(context)); }
    }
}
