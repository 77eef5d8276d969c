/*
 * Converts a WindowPlacement to and from eleven comma-separated integers, so a window's placement
 * can be kept as a setting string. The field order is length, flags and show command, then the
 * minimized X and Y, then the maximized X and Y, then the normal rectangle's left, top, right and
 * bottom. Reading and writing must keep exactly that order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using IxsaRen.ReportIntegration.DexAssembly.Utility;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    public class WindowPlacementConverter : TypeConverter
    {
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
                var windowPlacement = new WindowPlacement();
                // Every part is parsed before the count is checked, so a non-numeric part throws
                // FormatException even when the count is also wrong.
                var parts = source.Split(',').Select(int.Parse).ToArray();

                // For example "0,0,1,-1,-1,-1,-1,100,50,900,650" gives a normal rectangle from
                // (100,50) to (900,650).
                if (parts.Length == 11)
                {
                    windowPlacement.Length = parts[0];
                    windowPlacement.Flags = parts[1];
                    windowPlacement.ShowCommand = parts[2];
                    windowPlacement.MinPosition.X = parts[3];
                    windowPlacement.MinPosition.Y = parts[4];
                    windowPlacement.MaxPosition.X = parts[5];
                    windowPlacement.MaxPosition.Y = parts[6];
                    windowPlacement.NormalPosition.Left = parts[7];
                    windowPlacement.NormalPosition.Top = parts[8];
                    windowPlacement.NormalPosition.Right = parts[9];
                    windowPlacement.NormalPosition.Bottom = parts[10];
                }
                else
                {
                    throw new ArgumentException("placementInfo is invalid. Expecting 11 parts");
                }

                return windowPlacement;
            }

            throw GetConvertFromException(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is WindowPlacement windowPlacement && Type.GetTypeCode(destinationType) == TypeCode.String)
            {
                // Writes the fields with plain integer formatting, in the same order ConvertFrom
                // reads them.
                return string.Join(",", windowPlacement.Length, windowPlacement.Flags, windowPlacement.ShowCommand, windowPlacement.MinPosition.X, windowPlacement.MinPosition.Y,
                    windowPlacement.MaxPosition.X, windowPlacement.MaxPosition.Y, windowPlacement.NormalPosition.Left, windowPlacement.NormalPosition.Top, windowPlacement.NormalPosition.Right,
                    windowPlacement.NormalPosition.Bottom);
            }

            throw GetConvertToException(value, destinationType);
        }
    }
}
