/*
 * Lets XAML create the type-string converter inline, with a new instance for each use.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class ReportExplorerItemToTypeStringConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ReportExplorerItemToTypeStringConverter();
        }
    }
}
