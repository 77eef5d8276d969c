/*
 * Lets XAML markup create a new ReportExplorerContextMenuDataContextConverter each time the
 * extension is evaluated, with no settings.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class ReportExplorerContextMenuDataContextConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ReportExplorerContextMenuDataContextConverter();
        }
    }
}
