/*
 * Builds the choice list for a target-band editor from a report: a leading null entry, then each
 * group header and detail band from the report's AllBands, each wrapped so it shows its name.
 * Conversion is one-way, and a markup extension supplies a new converter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class TargetBandsConverter : IValueConverter
    {
        class TargetBandItem
        {
            readonly Band targetBand;

            public TargetBandItem(Band targetBand)
            {
                this.targetBand = targetBand;
            }

            public Band TargetBand { get { return targetBand; } }

            public override string ToString()
            {
                // The leading null entry and a band with a null name both show the localized
                // null-value text.
                return MayBe.With(targetBand, x => x.Name) ?? ReportDesignerLocalizer.GetString(ReportDesignerStringId.Editors_NullValue_Text);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // default(Band) is null, so the first item lets the user choose no band; a value that
            // is not an XtraReport throws NullReferenceException at AllBands.
            return default(Band).Yield()
                .Concat((value as XtraReport).AllBands
                    .Where(x => x is GroupHeaderBand || x is DetailBand))
                .Select(x => new TargetBandItem(x))
                .ToArray();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class TargetBandsConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TargetBandsConverter();
        }
    }
}
