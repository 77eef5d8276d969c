/*
 * Builds the expression editor for a calculated field. The field list is built from the field's
 * effective data source and its own DataMember. Editing is handled by the calculated-field logic.
 * The field list leaves out the calculated field being edited.
 */
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CalculatedFieldExpressionUITypeEditor : ReportDesignerExpressionEditorBase {
        protected override object GetDataSource() {
            // ContextInstance must be a CalculatedField; any other object makes this cast throw
            // InvalidCastException.
            return ((CalculatedField)ContextInstance).GetEffectiveDataSource();
        }
        protected override string GetDataMember() {
            // Takes the field's DataMember as is, while the data source comes from the
            // effective-data-source helper.
            return ((CalculatedField)ContextInstance).DataMember;
        }

        protected override ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(DevExpress.Data.ExpressionEditor.IExpressionEditor editor,
            object contextInstance, System.Collections.Generic.IEnumerable<DevExpress.Data.IParameter> parameters,
            System.Func<System.Windows.Controls.UIElementCollection> getExpressionEditorCoreControlsFunc, System.Func<DevExpress.Xpf.Editors.TextEdit> getDescriptionEditFunc) {
            return new CalculatedFieldExpressionEditorLogic(editor, ContextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc);
        }

        protected override Grid.IChildNodesSelector CreateFieldListChildNodesSelector() {
            CalculatedField calculatedField = (CalculatedField)ContextInstance;
            // Excludes the binding path of the field being edited. With DataMember "Orders" and
            // Name "Total" the excluded path is "Orders.Total". With an empty or null DataMember
            // it is just "Total".
            return new FieldListChildNodesSelector() {
                ExcludeValue = new BindingData(calculatedField.GetEffectiveDataSource(),
                    string.IsNullOrEmpty(calculatedField.DataMember)
                        ? calculatedField.Name
                        : calculatedField.DataMember + "." + calculatedField.Name)
            };
        }
    }
}
