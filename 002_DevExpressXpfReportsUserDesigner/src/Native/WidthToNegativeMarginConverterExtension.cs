/*
 * Exposes the width-to-negative-margin converter to XAML as a markup extension.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class WidthToNegativeMarginConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each evaluation builds a new converter, and serviceProvider is not read.
            return new WidthToNegativeMarginConverter();
        }
    }
}
