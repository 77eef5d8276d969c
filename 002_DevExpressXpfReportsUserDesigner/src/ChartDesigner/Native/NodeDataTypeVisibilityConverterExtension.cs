/*
 * Markup extension that gives XAML a new NodeDataTypeVisibilityConverter on each use, carrying the
 * extension's Data into it.
 */
using System;
using DevExpress.Diagram.Core;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class NodeDataTypeVisibilityConverterExtension : MarkupExtension {
        internal ChartElementNodeData Data { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new NodeDataTypeVisibilityConverter { Data = this.Data };
        }
    }
}
