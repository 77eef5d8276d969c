/*
 * Converts one DataGridColumnInfo to and from the four-field text
 * "DisplayIndex,SortDirection,Visibility,Width". Sort direction and visibility are written as
 * their numeric enum values, and an empty sort field means no sort. The width is handed to the
 * platform's DataGridLengthConverter as an invariant string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    public class DataGridColumnInfoConverter : TypeConverter
    {
        private readonly DataGridLengthConverter dataGridLengthConverter;

        public DataGridColumnInfoConverter()
        {
            dataGridLengthConverter = new DataGridLengthConverter();
        }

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
                var dataGridColumnInfo = new DataGridColumnInfo();
                var parts = source.Split(',');

                // Any other field count throws ArgumentException, including the single part that
                // comes from an empty string; a non-numeric field throws from int.Parse.
                if (parts.Length == 4)
                {
                    dataGridColumnInfo.DisplayIndex = int.Parse(parts[0]);
                    // An empty or whitespace field restores null, meaning unsorted; otherwise 0 is
                    // Ascending and 1 is Descending.
                    dataGridColumnInfo.SortDirection = string.IsNullOrWhiteSpace(parts[1]) ? (ListSortDirection?) null : (ListSortDirection) int.Parse(parts[1]);
                    // Visibility's underlying type is byte, hence the cast through byte; for
                    // example 2 restores Collapsed.
                    dataGridColumnInfo.Visibility = (Visibility) (byte) int.Parse(parts[2]);
                    dataGridColumnInfo.Width = (DataGridLength) dataGridLengthConverter.ConvertFromInvariantString(parts[3]);
                }
                else
                {
                    throw new ArgumentException("dataGridColumnInfo is invalid. Expecting 4 parts");
                }

                return dataGridColumnInfo;
            }

            throw GetConvertFromException(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is DataGridColumnInfo dataGridColumnInfo && Type.GetTypeCode(destinationType) == TypeCode.String)
            {
                // The width value is rounded to a whole number and its unit is kept, so 120.6
                // pixels is written as 121; Math.Round's default banker's rounding turns 2.5 into
                // 2.
                var width = new DataGridLength(Math.Round(dataGridColumnInfo.Width.Value, 0), dataGridColumnInfo.Width.UnitType);
                return string.Join(",", dataGridColumnInfo.DisplayIndex, ((int?) dataGridColumnInfo.SortDirection)?.ToString() ?? string.Empty, (int) (byte) dataGridColumnInfo.Visibility,
                    dataGridLengthConverter.ConvertToInvariantString(width));
            }

            throw GetConvertToException(value, destinationType);
        }
    }
}
