/*
 * Holds the editing logic for a formatting rule's condition. A condition is accepted only if it
 * passes the base validation and then type-checks as Boolean. The type check uses the rule's
 * effective data source and data member, plus the calculated fields and parameters of the report
 * that owns the rule. The memo opens with the rule's current Condition text.
 */
using DevExpress.Data;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class FormattingRuleConditionEditorLogic : ReportDesignerExpressionEditorLogicBase {
        private readonly FormattingRule formattingRule;

        public FormattingRuleConditionEditorLogic(IExpressionEditor editor, object contextInstance,
            IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc) {
            // The context must be a FormattingRule, or this cast throws.
            formattingRule = (FormattingRule)contextInstance;
        }

        private FormattingRule FormattingRule => formattingRule;

        protected override bool ValidateExpression() {
            // Base validation runs first, so the Boolean type check only sees expressions that
            // already passed it.
            if (!base.ValidateExpression())
                return false;

            // If the rule has no owner, or the owner's report is not an XtraReport, report is
            // null. The calculated fields and parameters passed to the validator are then null as
            // well.
            XtraReport report = formattingRule.Owner?.Report as XtraReport;

            IEnumerable<ICalculatedField> calculatedFields = report?.CalculatedFields;
            IEnumerable<IParameter> parameterCollection = report?.Parameters;

            var typeValidator = new ConditionBooleanTypeValidator(
                FormattingRule.GetEffectiveDataSource(),
                FormattingRule.GetEffectiveDataMember(), calculatedFields, parameterCollection);
            // Checks the text currently in the memo, not the stored Condition.
            if (typeValidator.ValidateCondition(ExpressionMemoEdit.Text))
                return true;
            // A condition that fails the type check shows this message, and validation fails.
            editor.ShowError("The condition must be Boolean!");
            return false;
        }
        protected override string GetExpressionMemoEditText() {
            return FormattingRule.Condition;
        }
    }
}
