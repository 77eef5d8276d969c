/*
 * A DataTemplateSelector with a wrapped Selector, which XAML can set as element content through
 * ContentProperty.
 */
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    [ContentProperty("Selector")]
    public class TreeListTemplateSelectorAdapter : DataTemplateSelector {
        public DataTemplateSelector Selector { get; set; }
    }
}
