/*
 * Editor data handed to expression property editors. It carries the inherited fields plus the
 * ExpressionEditorContext, which ExpressionPropertyDataConverterBase fills in alongside
 * ReportModel and SelectedComponent.
 */
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class ExpressionPropertyEditorData : PropertyEditorData
    {
        public ExpressionEditorContext ExpressionEditorContext { get; set; }
    }
}
