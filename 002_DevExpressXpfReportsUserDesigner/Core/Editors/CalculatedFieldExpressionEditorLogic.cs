/*
 * Gives the report designer's expression editor a calculated field as its context and fills the
 * editor's memo with that field's current expression text, leaving all other behaviour to the
 * shared base logic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Xpf.Editors;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    /// <summary>The expression editor's logic for a calculated field (CalculatedFieldExpressionUITypeEditor): it starts from the field's Expression.</summary>
    public class CalculatedFieldExpressionEditorLogic : ReportDesignerExpressionEditorLogicBase {
        readonly CalculatedField calculatedField;
        public CalculatedFieldExpressionEditorLogic(IExpressionEditor editor, object contextInstance,
            IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc) {
            // The cast throws InvalidCastException when the context instance is not a
            // CalculatedField.
            calculatedField = (CalculatedField)contextInstance;
        }
        protected override string GetExpressionMemoEditText() {
            // A field with no expression opens with an empty memo rather than the text of null.
            return calculatedField.Expression == null ? string.Empty : calculatedField.Expression.ToString();
        }
    }
}
