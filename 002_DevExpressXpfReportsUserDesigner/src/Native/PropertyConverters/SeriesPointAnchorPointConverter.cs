/*
 * Lets the grid show an AnchorPointSeriesPointItem as the SeriesPoint it wraps. Convert unwraps
 * the Point, while ConvertBack hands the value back as it is.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts.Native;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    class SeriesPointAnchorPointConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType {
            get { return typeof(AnchorPointSeriesPointItem); }
        }
        public Type VirtualPropertyType {
            get { return typeof(XtraCharts.SeriesPoint); }
        }
        public object Convert(object value, object owner) {
            // Throws for null or for a value of any other type, so callers must pass an
            // AnchorPointSeriesPointItem.
            return ((AnchorPointSeriesPointItem)value).Point;
        }
        public object ConvertBack(object value, object owner) {
            return value;
        }
    }
}
