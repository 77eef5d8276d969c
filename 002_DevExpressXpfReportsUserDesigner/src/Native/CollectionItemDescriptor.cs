/*
 * Supplies one shared property descriptor named "Item" of type object, built once when the class
 * initializes.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class CollectionItemDescriptor {
        /// <summary>
        /// An empty type used only as the component type the descriptor is attached to.
        /// </summary>
        sealed class CollectionItemDescriptorComponent { }
        public readonly static PropertyDescriptor Instance = TypeDescriptor.CreateProperty(typeof(CollectionItemDescriptorComponent), "Item", typeof(object), new Attribute[0]);
    }
}
