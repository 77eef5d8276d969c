/*
 * Builds the expression editor for a formatting rule's condition. It feeds the rule's effective
 * data source and effective data member to the field list. Editing goes through
 * FormattingRuleConditionEditorLogic, and the field list uses the default child-node selector.
 */
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class FormattingRuleConditionUITypeEditor : ReportDesignerExpressionEditorBase {
        protected override object GetDataSource() {
            return ((FormattingRule)ContextInstance).GetEffectiveDataSource();
        }
        protected override string GetDataMember() {
            // Unlike the calculated-field editor, the data member here also goes through the
            // effective-member helper.
            return ((FormattingRule)ContextInstance).GetEffectiveDataMember();
        }
        protected override ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(DevExpress.Data.ExpressionEditor.IExpressionEditor editor,
            object contextInstance, System.Collections.Generic.IEnumerable<DevExpress.Data.IParameter> parameters,
            System.Func<System.Windows.Controls.UIElementCollection> getExpressionEditorCoreControlsFunc, System.Func<DevExpress.Xpf.Editors.TextEdit> getDescriptionEditFunc) {
            // Receives ContextInstance, which that logic class casts to FormattingRule.
            return new FormattingRuleConditionEditorLogic(editor, ContextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc);
        }
    }
}
