/*
 * This markup extension creates a new SelectionModelToSeriesBaseConverter each time XAML calls
 * ProvideValue.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SelectionModelToSeriesBaseConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SelectionModelToSeriesBaseConverter();
        }
    }
}
