/*
 * Templated control that wraps a RichEditControl taken from its template and keeps it in step with
 * an RTF string in EditValue. Incoming EditValue changes load into the editor, while edits flow
 * back only when SaveCommand runs. The template must supply a RichEditControl named
 * PART_RichEditControl.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.RichEdit;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerRichEditControl : Control {
        public static readonly DependencyProperty EditValueProperty;

        readonly ICommand saveCommand;
        RichEditControl richEditControl;

        static ReportDesignerRichEditControl() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ReportDesignerRichEditControl>.New()
                .Register(d => d.EditValue, out EditValueProperty, (string)null, (d, e) => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .OverrideDefaultStyleKey();
        }

        public ReportDesignerRichEditControl() {
            saveCommand = DelegateCommandFactory.Create(() => {
                // SetCurrentValue updates the value while leaving any binding on EditValue in
                // place, unlike a plain set.
                this.SetCurrentValue(EditValueProperty, richEditControl.RtfText);
            });
        }

        public ICommand SaveCommand { get { return saveCommand; } }

        public string EditValue {
            get { return (string)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        void OnEditValueChanged() {
            // A null value leaves the editor text unchanged, and before the template is applied
            // there is no editor yet.
            if (EditValue == null || richEditControl == null)
                return;
            richEditControl.RtfText = EditValue;
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            richEditControl = (RichEditControl)GetTemplateChild("PART_RichEditControl");
            // Loads an EditValue that was set before the template existed, since its change
            // handler could not reach the editor then.
            OnEditValueChanged();
        }
    }
}
