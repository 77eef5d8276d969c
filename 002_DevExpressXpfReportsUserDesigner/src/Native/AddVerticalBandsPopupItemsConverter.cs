/*
 * Produces a fixed three-item popup for adding vertical bands: vertical header, vertical detail
 * and vertical total, in that order. Each item is bound to the same command and carries the icon
 * for its band kind and band type. The inputs come from a multi-binding whose first value is the
 * command and whose second is the band diagram item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AddVerticalBandsPopupItemsConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values.Any(x => x == DependencyProperty.UnsetValue))
                return null;

            // The command must come first and the band item second; each value is type-checked
            // against its position.
            ICommand command = Guard.ArgumentMatchType<ICommand>(values[0], "values[0]");
            var band = Guard.ArgumentMatchType<BandDiagramItemBase>(values[1], "values[1]");

            // The name argument is null here, whereas the detail report popup passes display text
            // for each entry.
            var listBandModels = new List<BandDropDownItemModel> {
                new BandDropDownItemModel(BandKind.VerticalHeader, command, XRDiagramRoot.GetBandIcon(BandKind.VerticalHeader, BandFactory.GetBandType(BandKind.VerticalHeader)), null),
                new BandDropDownItemModel(BandKind.VerticalDetail, command, XRDiagramRoot.GetBandIcon(BandKind.VerticalDetail, BandFactory.GetBandType(BandKind.VerticalDetail)), null),
                new BandDropDownItemModel(BandKind.VerticalTotal, command, XRDiagramRoot.GetBandIcon(BandKind.VerticalTotal, BandFactory.GetBandType(BandKind.VerticalTotal)), null)
            };
            return listBandModels;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
