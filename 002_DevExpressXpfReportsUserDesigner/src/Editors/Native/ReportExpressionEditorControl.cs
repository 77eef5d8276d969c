/*
 * Concrete expression editor control for the report designer; it adds nothing to
 * ReportDesignerExpressionEditorControlBase beyond a public parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.ExpressionEditor;
using DevExpress.Xpf.ExpressionEditor.XtraCriteriaAdapter;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Controls.ExpressionEditor;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ReportExpressionEditorControl : ReportDesignerExpressionEditorControlBase {
        public ReportExpressionEditorControl() {
        }
    }
}
