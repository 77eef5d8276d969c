/*
 * Behavior for a DevExpress editor that marks its input invalid when the text does not parse as a
 * criteria expression. It hooks the editor's Validate event on attach and unhooks it on detach, so
 * the handler does not stay on the editor after the behavior leaves it.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ExpressionValidationBehavior : Behavior<BaseEdit> {
        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.Validate += OnValidate;
        }
        protected override void OnDetaching() {
            this.AssociatedObject.Validate -= OnValidate;
            base.OnDetaching();
        }

        private void OnValidate(object sender, ValidationEventArgs e) {
            if(e.Value == null)
                return;
            string expression = (string) e.Value;
            // Empty text counts as valid; only a non-empty string for which TryParse returns null
            // is flagged.
            if(!string.IsNullOrEmpty(expression) &&
               CriteriaOperator.TryParse(expression) == null)
                e.IsValid = false;
        }
    }
}
