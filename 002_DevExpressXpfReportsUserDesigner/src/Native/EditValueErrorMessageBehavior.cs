/*
 * Attaches to an editor whose EditValue is bound. It hooks an update-source exception filter on
 * that binding, so a value the source rejects is reported in a message box and the editor is
 * reset. Once the editor is initialized, the filter goes on the binding's ParentBinding and the
 * source is updated once. When an exception occurs, the filter calls back into the behavior. The
 * behavior shows the message through DesignerUI if one is set, then pulls the source value back
 * into the editor.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class EditValueErrorMessageBehavior : Behavior<DevExpress.Xpf.Editors.BaseEdit> {
        public static readonly DependencyProperty DesignerUIProperty;

        public IReportDesignerUI DesignerUI {
            get { return (IReportDesignerUI)GetValue(DesignerUIProperty); }
            set { SetValue(DesignerUIProperty, value); }
        }

        static EditValueErrorMessageBehavior() {
            DependencyPropertyRegistrator<EditValueErrorMessageBehavior>.New()
                .Register(d => d.DesignerUI, out DesignerUIProperty, null);
        }

        protected override void OnAttached() {
            base.OnAttached();
            // The binding expression is read only once the editor is initialized. Otherwise the
            // behavior waits for the Initialized event.
            if(AssociatedObject.IsInitialized)
                SetExceptionFilter(AssociatedObject);
            else
                AssociatedObject.Initialized += AssociatedObject_Initialized;
        }

        void AssociatedObject_Initialized(object sender, EventArgs e) {
            SetExceptionFilter((DevExpress.Xpf.Editors.BaseEdit)sender);
        }

        protected override void OnDetaching() {
            // Only the Initialized handler is removed here. The filter on the binding detaches
            // itself once the behavior has been collected.
            AssociatedObject.Initialized -= AssociatedObject_Initialized;
            base.OnDetaching();
        }

        private void SetExceptionFilter(DevExpress.Xpf.Editors.BaseEdit editor) {
            // Requires EditValue to have a binding; without one, bindingExpression is null.
            BindingExpression bindingExpression = editor.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty);
            new UpdateSourceExceptionFilter(this).Attach(bindingExpression.ParentBinding);
            // Pushes the current editor value to the source right away, so an error from it also
            // passes through the filter.
            bindingExpression.UpdateSource();
        }

        object OnUpdateSourceException(object bindExpression, Exception exception) {
            if(DesignerUI != null) {
                DesignerUI.DoWithMessageBoxService(dialog => {
                    dialog.ShowMessage(exception.Message, ReportStringId.Msg_ErrorCaption.GetString(), MessageButton.OK, MessageIcon.Error);
                });
            }
            ((BindingExpression)bindExpression).UpdateTarget();
            return null;
        }

        class UpdateSourceExceptionFilter {
            /// <summary>
            /// A weak reference, so the binding's handler does not keep the behavior alive.
            /// </summary>
            readonly WeakReference wrBehavior;

            public UpdateSourceExceptionFilter(EditValueErrorMessageBehavior behavior) {
                wrBehavior = new WeakReference(behavior);
            }

            public void Attach(Binding binding) {
                binding.UpdateSourceExceptionFilter += OnException;
            }

            void Detach(Binding binding) {
                binding.UpdateSourceExceptionFilter -= OnException;
            }

            object OnException(object bindExpression, Exception exception) {
                EditValueErrorMessageBehavior behavior = (EditValueErrorMessageBehavior)wrBehavior.Target;
                if(behavior != null) {
                    return behavior.OnUpdateSourceException(bindExpression, exception);
                }
                else {
                    BindingExpression bindingExpression = bindExpression as BindingExpression;
                    if(bindingExpression != null && bindingExpression.ParentBinding != null) {
                        Detach(bindingExpression.ParentBinding);
                    }
                    return exception;
                }
            }
        }
    }
}
