/*
 * Converts a whole DataGridColumnInfoCollection to and from a single string. It joins the item
 * strings produced by DataGridColumnInfoConverter with semicolons and splits them apart again.
 * Items use commas internally, so the semicolon never collides with item content. Conversions
 * always go through invariant strings, whatever culture is passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    public class DataGridColumnInfoCollectionConverter : TypeConverter
    {
        private readonly DataGridColumnInfoConverter dataGridColumnInfoConverter;

        public DataGridColumnInfoCollectionConverter()
        {
            dataGridColumnInfoConverter = new DataGridColumnInfoConverter();
        }

        /// <summary>
        /// Only string sources and targets are supported; a null type gives TypeCode.Empty and
        /// therefore false.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return Type.GetTypeCode(sourceType) == TypeCode.String;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return Type.GetTypeCode(destinationType) == TypeCode.String;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string source)
            {
                var dataGridColumnInfoCollection = new DataGridColumnInfoCollection();

                // Each semicolon part becomes one item, in order; for example
                // "0,,0,100;1,1,0,Auto" yields two entries. An empty string still gives one empty
                // part, which the item converter rejects.
                foreach (var part in source.Split(';'))
                {
                    var dataGridColumnInfo = (DataGridColumnInfo) dataGridColumnInfoConverter.ConvertFromInvariantString(part);
                    dataGridColumnInfoCollection.Add(dataGridColumnInfo);
                }

                return dataGridColumnInfoCollection;
            }

            throw GetConvertFromException(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is DataGridColumnInfoCollection collection && Type.GetTypeCode(destinationType) == TypeCode.String)
            {
                var parts = new List<string>();

                foreach (var dataGridColumnInfo in collection)
                {
                    parts.Add(dataGridColumnInfoConverter.ConvertToInvariantString(dataGridColumnInfo));
                }

                // An empty collection joins to an empty string.
                return string.Join(";", parts);
            }

            throw GetConvertToException(value, destinationType);
        }
    }
}
