/*
 * Shared editing logic for the report designer's expression editors. It adds each report parameter
 * to the parameters table, described by its type name. The function categories gain Aggregate. The
 * input types list has a fixed order that includes Fields. After each refresh of the input
 * parameters, the injected field list is shown or hidden. Expressions are converted through
 * display-name lookup when the context supports it.
 */
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Data;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.XtraReports.Native;


namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class ReportDesignerExpressionEditorLogicBase : ExpressionEditorLogic {
        private readonly IEnumerable<IParameter> parameters;
        /// <summary>
        /// Returns the grid children captured by the editor control. The result is null if no field
        /// list was injected.
        /// </summary>
        private readonly Func<UIElementCollection> getExpressionEditorCoreControlsFunc;
        private readonly Func<DevExpress.Xpf.Editors.TextEdit> getDescriptionEditFunc;

        protected ReportDesignerExpressionEditorLogicBase(IExpressionEditor editor, object contextInstance,
            IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<DevExpress.Xpf.Editors.TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance) {
            this.parameters = parameters;
            this.getExpressionEditorCoreControlsFunc = getExpressionEditorCoreControlsFunc;
            this.getDescriptionEditFunc = getDescriptionEditFunc;
        }
        /// <summary>
        /// Adds no entries. Fields are offered through the injected field list control instead.
        /// </summary>
        protected internal override void FillFieldsTable(Dictionary<string, string> itemsTable) {
        }
        protected internal override void FillParametersTable(Dictionary<string, string> itemsTable) {
            // Each parameter must be an XtraReports Parameter, or the loop's cast throws. Two
            // parameters with the same formatted name make Add throw, because the key already
            // exists.
            foreach(DevExpress.XtraReports.Parameters.Parameter parameter in parameters) {
                itemsTable.Add(ParametersReplacer.GetParameterFormattedName(parameter.Name),
                    string.Format(editor.GetResourceString("Parameters Description Prefix"), parameter.Type.Name));
            }
        }
        /// <summary>
        /// After the base refresh, the injected field list is visible only while the Fields
        /// input type is selected. Showing it also clears the description.
        /// </summary>
        protected override void RefreshInputParameters() {
            base.RefreshInputParameters();
            object selectedInputType = editor.ListOfInputTypes.SelectedItem;
            // With returns null when the collection is null. The block below is then skipped, and
            // visibility is left unchanged.
            var fieldListControl = getExpressionEditorCoreControlsFunc.Invoke()
                .With(x => x.OfType<ExpressionEditorFieldListControl>().FirstOrDefault());
            if(selectedInputType != null && fieldListControl != null) {
                // Matched by display text, the same resource string that fills the input type
                // list.
                if(selectedInputType.ToString() == editor.GetResourceString("Fields.Text")) {
                    fieldListControl.Visibility = Visibility.Visible;
                    // Do skips the assignment when there is no description edit.
                    getDescriptionEditFunc.Invoke().Do(x => x.Text = string.Empty);
                }
                else
                    fieldListControl.Visibility = Visibility.Hidden;
            }
        }
        protected override IList<FunctionEditorCategory> GetFunctionsTypeNames() {
            IList<FunctionEditorCategory> categories = base.GetFunctionsTypeNames();
            // Puts Aggregate second, directly after the base list's first category. The base list
            // must not be empty and must allow inserts.
            categories.Insert(1, FunctionEditorCategory.Aggregate);
            return categories;
        }
        protected override object[] GetListOfInputTypesObjects() {
            // The order here is the order shown in the input types list. RefreshInputParameters
            // compares the selection against the "Fields.Text" entry.
            return new object[] {
                editor.GetResourceString("Functions.Text"),
                editor.GetResourceString("Operators.Text"),
                editor.GetResourceString("Fields.Text"),
                editor.GetResourceString("Constants.Text"),
                editor.GetResourceString("Variables.Text"),
                editor.GetResourceString("Parameters.Text")
            };
        }
        public override string ConvertToFields(string expression) {
            // A context that implements IDisplayNamePropertyContainer converts the expression
            // itself. Any other context uses the base conversion.
            return contextInstance as IDisplayNamePropertyContainer != null
                ? ((IDisplayNamePropertyContainer)contextInstance).GetRealPropertyValue(expression)
                : base.ConvertToFields(expression);
        }
    }
}
