/*
 * Wraps diagram property descriptors so the property grid shows font and visibility data
 * differently from how the diagram stores it. Font size is stored in pixels and shown in points.
 * Other descriptors are hidden by adding BrowsableAttribute(false). Single font flags are exposed
 * as separate hidden bool properties through getter and setter delegates.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.Platform.Native.Serialization.Fonts;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.TypeConventer;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    sealed class FontSizePropertyDescriptor : PropertyDescriptorWrapper {
        public FontSizePropertyDescriptor()
            : base(XRDiagramItemProperties.FontSizeProperty) {
        }
        public override Type PropertyType { get { return typeof(float?); } }
        public override object GetValue(object component) {
            // The base value is a nullable pixel size; null stays null, and any other value is
            // converted to points.
            var val = (double?)base.GetValue(component);
            return val.HasValue ? (float?)WinFontHelper.FontSizeInPixelsToPoints(val.Value) : null;
        }
        public override void SetValue(object component, object value) {
            // Converts points back to pixels before storing, so the stored value stays in pixels.
            base.SetValue(component, WinFontHelper.FontSizeInPointsToPixels((float)value));
        }
    }
    sealed class NonBrowsablePropertyDescriptor : PropertyDescriptorWrapper {
        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor) { }
        public override AttributeCollection Attributes {
            get {
                // Adds Browsable(false) on top of the wrapped descriptor's existing attributes,
                // hiding the property from the grid.
                return AttributeCollection.FromExisting(
                    base.Attributes, new Attribute[] { 
                        new BrowsableAttribute(false) 
                    }); 
            }
        }
    }
    sealed class FontFlagPropertyDescriptor : PropertyDescriptorWrapper {
        readonly string name;
        readonly Func<DiagramItem, bool> getter;
        readonly Action<DiagramItem, bool> setter;
        /// <summary>
        /// Each flag is hidden, and reads and writes go through the delegates rather than the base
        /// descriptor.
        /// </summary>
        public FontFlagPropertyDescriptor(PropertyDescriptor baseDescriptor, string name, Func<DiagramItem, bool> getter, Action<DiagramItem, bool> setter)
            : base(baseDescriptor, new Attribute[] { new BrowsableAttribute(false) }) {
            this.name = name;
            this.getter = getter;
            this.setter = setter;
        }
        public override bool Equals(object obj) {
            var desc = obj as FontFlagPropertyDescriptor;
            // Including the name keeps flags that wrap the same base descriptor distinct, for
            // example separate bold and italic entries.
            return desc != null && base.Equals(obj) && string.Equals(name, desc.name, StringComparison.Ordinal);
        }
        public override int GetHashCode() {
            return base.GetHashCode() ^ name.GetHashCode();
        }
        public override string Name { get { return name; } }
        public override Type PropertyType { get { return typeof(bool); } }
        public override object GetValue(object component) {
            return getter((DiagramItem)component);
        }
        public override void SetValue(object component, object value) {
            setter((DiagramItem)component, (bool)value);
        }
    }
}
