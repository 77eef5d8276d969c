/*
 * Markup extension that lets XAML create a new SeriesEditorAddNewItemPositionConverter on each
 * use.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class SeriesEditorAddNewItemPositionConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SeriesEditorAddNewItemPositionConverter();
        }
    }
}
