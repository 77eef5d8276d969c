/*
 * Changes how a grid of template fields shows its Value column. A field whose IsBindingValue is
 * set shows its value in square brackets, so a value Name is displayed as [Name].
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.Wizards.Templates;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class FormatBindingValueBehavior : Behavior<GridControl> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.CustomColumnDisplayText += AssociatedObject_CustomColumnDisplayText;
        }
        private void AssociatedObject_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            // The direct cast throws if a row is not a TemplateField. Null values and all other
            // columns keep their default text.
            var templateField = (TemplateField)e.Row;
            if(templateField != null && e.Value != null) {
                if(e.Column.FieldName == "Value") {
                    if(templateField.IsBindingValue) {
                        e.DisplayText = $"[{e.Value}]";
                    }
                }
            }
        }
        protected override void OnDetaching() {
            AssociatedObject.CustomColumnDisplayText -= AssociatedObject_CustomColumnDisplayText;
            base.OnDetaching();
        }
    }
}
