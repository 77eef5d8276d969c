/*
 * Gets the chart series behind the single selected diagram item for binding. A selection that is
 * not an IMultiModel, has no underlying item, or wraps a non-series object gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    /// <summary>The chart series (or series template) a selection stands for; null for any other selection.</summary>
    public class SelectionModelToSeriesBaseConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var model = value as IMultiModel;
            // A value that is not an IMultiModel gives a null item rather than throwing.
            var item = model == null ? null : model.GetUnderlyingItem();
            return item == null ? null : item.XRObject as SeriesBase;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
}
