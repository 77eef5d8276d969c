/*
 * Multi-binding converter that turns a band, its level and its band model node into a display
 * suffix such as " (Level 2)" for group and detail report bands, and an empty string for any other
 * band. It returns itself as its own markup extension, so XAML can use it inline, and it cannot
 * convert back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class BandToLevelPropertyConverter : MarkupExtension, IMultiValueConverter
    {
        const string levelSuffixTemplate = " (Level {0})";
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If any of the three inputs is null or unset, the result is null, so the casts below
            // only run when all values are present.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;

            var band = (Band)values[0];
            var bandLevel = (int)values[1];
            var bandModelNode = (BandModelNode) values[2];
            var groupBand = band as GroupBand;
            if(groupBand != null)
                return string.Format(levelSuffixTemplate, bandModelNode.IsPlaceHolder ? bandModelNode.GroupBandLevel : bandLevel);
            var detailReportBand = band as DetailReportBand;
            if(detailReportBand != null)
                return string.Format(levelSuffixTemplate, bandModelNode.IsPlaceHolder ? bandModelNode.GroupBandLevel : bandLevel);
            return string.Empty;
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
