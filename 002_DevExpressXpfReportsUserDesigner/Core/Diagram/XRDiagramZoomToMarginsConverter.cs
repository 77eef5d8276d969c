using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>Turns the surface's zoom factor and a page padding into the on-screen margin: their product.</summary>
    public class XRDiagramZoomToMarginsConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values == null || values.Length < 2 || !values.All(x => x is double))
                return 0d;
            return (double)values[0] * (double)values[1];
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
