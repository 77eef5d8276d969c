/*
 * Multi-value converter that computes the margin placing a smart tag next to a diagram item.
 * Because it is a MarkupExtension, it can be used inline in XAML and returns itself as the
 * converter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class XRControlToSmartTagMarginConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture) {
            // Any null or unset input yields a zero margin.
            if (values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return default(Thickness);

            var offSet = 14d;
            // values[0] must be a DiagramItem, values[1] a Point for non-band items, and values[2]
            // a double.
            var controlModel = (DiagramItem)values[0];
            var diagram = (XRDiagramControl) controlModel.GetDiagram();
            var documentSize = (double)values[2];

            if (!(controlModel is BandDiagramItemBase)) {
                var point = (Point)values[1];
                // With the 14-unit offset, point Y 20 gives margin (-14,-14,0,0), lifting the tag
                // up and left; Y 5 gives (-14,0,-14,0), keeping it level.
                if (point.Y >= offSet)
                    return new Thickness(-offSet, -offSet, 0, 0);
                else
                    return new Thickness(-offSet, 0, -offSet, 0);
            }
            var band = controlModel.GetXRObject<DevExpress.XtraReports.UI.XRControl>()?.RootReport;

            return new Thickness(-offSet, 0, -offSet, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
