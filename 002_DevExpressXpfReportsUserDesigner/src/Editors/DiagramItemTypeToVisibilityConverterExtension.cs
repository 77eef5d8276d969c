/*
 * Lets XAML create a new DiagramItemTypeToVisibilityConverter inline, one instance for each use.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class DiagramItemTypeToVisibilityConverterExtension:MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new DiagramItemTypeToVisibilityConverter();
        }
    }
}
