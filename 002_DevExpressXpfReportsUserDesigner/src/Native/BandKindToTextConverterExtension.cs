/*
 * Exposes the band-kind-to-text converter to XAML as a markup extension.
 */
using System;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class BandKindToTextConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each evaluation builds a new converter, and serviceProvider is not read.
            return new BandKindToTextConverter();
        }
    }
}
