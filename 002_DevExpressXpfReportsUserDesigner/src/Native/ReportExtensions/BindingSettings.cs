/*
 * Exposes one property's entry in a control's XRBindingCollection as the editable Data and
 * FormatString values. Reading Data builds a BindingData from the current binding. Writing either
 * value goes through SetBinding, which replaces or clears the binding. The nested type converter
 * shows only Data while the property is unbound. Two settings are equal when they share the
 * binding collection and the property name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    [DebuggerDisplay("{GetType()}")]
    [TypeConverter(typeof(BindingSettings.BindingSettingsTypeConverter))]
    public class BindingSettings
    {
        /// <summary>
        /// Holds "Data", which the converter uses to pick that single descriptor when no binding
        /// exists.
        /// </summary>
        static readonly string DataPropertyName = ExpressionHelper.GetPropertyName<BindingSettings, BindingData>(x => x.Data);
        readonly XRBindingCollection bindings;
        readonly string propertyName;

        public BindingSettings(XRBindingCollection bindings, string propertyName)
        {
            this.bindings = bindings;
            this.propertyName = propertyName;
        }

        [NotifyParentProperty(true)]
        [Display(AutoGenerateField = false)]
        public BindingData Data
        {
            get
            {
                // The indexer returns null when the property has no binding, and Data is then
                // null.
                var binding = this.bindings[propertyName];
                return binding == null ? null : new BindingData(binding.DataSource, binding.DataMember);
            }
            // Keeps the current format string. Assigning null removes the binding.
            set { SetBinding(value, FormatString); }
        }

        [NotifyParentProperty(true)]
        public string FormatString
        {
            // Returns null when no binding exists.
            get { return this.bindings[propertyName].With(x => x.FormatString); }
            // Rebinds with the current Data. When there is no binding, Data is null, so the format
            // string is dropped and the binding stays cleared.
            set { SetBinding(Data, value); }
        }

        private void SetBinding(BindingData data, string formatString)
        {
            if (data == null)
            {
                // A null BindingData removes the binding for this property instead of creating
                // one.
                DataBindingHelper.ClearBindingAndInvalidate(this.bindings.Control, this.propertyName);
                return;
            }
            DataBindingHelper.SetDataBindingAndInvalidate(this.bindings.Control,
                data.GetXRBinding(this.propertyName, formatString));
        }

        /// <summary>
        /// Shows as empty text, for example on a collapsed row.
        /// </summary>
        public override string ToString() => string.Empty;
        /// <summary>
        /// Hashes only the property name. Equal instances share that name, so this is consistent
        /// with ==.
        /// </summary>
        public override int GetHashCode() => this.propertyName.GetHashCode();

        public static bool operator ==(BindingSettings a, BindingSettings b)
        {
            var aIsNull = (object)a == null;
            var bIsNull = (object)b == null;
            if (aIsNull && bIsNull)
                return true;
            if (aIsNull || bIsNull)
                return false;

            // The collections are compared with object.Equals, and property names are compared
            // ordinally.
            return Equals(a.bindings, b.bindings) && string.Equals(a.propertyName, b.propertyName, StringComparison.Ordinal);
        }

        public static bool operator !=(BindingSettings a, BindingSettings b) => !(a == b);
        public override bool Equals(object obj) => this == obj as BindingSettings;

        class BindingSettingsTypeConverter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                Attribute[] attributes)
            {
                var properties = base.GetProperties(context, value, attributes);
                // A bound setting exposes every property, FormatString included.
                if (((BindingSettings)value).Data != null)
                    return properties;

                // An unbound setting exposes only Data, or nothing at all if no Data descriptor is
                // found.
                var data = properties[DataPropertyName];
                return new PropertyDescriptorCollection(data == null ? new PropertyDescriptor[0] : new[] { data });
            }
        }
    }
}
