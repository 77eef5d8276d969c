/*
 * Value converter that turns a report diagram item into a parameter editor view model through
 * ParameterEditorViewModel.Create. It comes with a markup extension that creates a fresh converter
 * for each XAML use.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ReportModelToParameterViewModelConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture) {
            // A value of any other type makes this cast throw.
            var reportdiagramItem = (XtraReportDiagramItem)value;
            return ParameterEditorViewModel.Create(reportdiagramItem);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture) {
            // One-way only.
            throw new NotSupportedException();
        }
    }

    public class ReportModelToParameterViewModelConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ReportModelToParameterViewModelConverter();
        }
    }
}
