/*
 * Extends the dialog service so that a closed dialog window drops its own data context and that of
 * its content, after the base close handling has run.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class UITypeEditorDialogService : DialogService {
        protected override void OnDialogWindowClosed(object sender, System.EventArgs e) {
            base.OnDialogWindowClosed(sender, e);
            var dialogWindow = (DXDialogWindow)sender;
            dialogWindow.DataContext = null;
            ClearViewDataContext(dialogWindow.Content);
        }
        /// <summary>
        /// A ContentPresenter is also a FrameworkElement, so it gets both its DataContext and its
        /// Content cleared.
        /// </summary>
        static void ClearViewDataContext(object view) {
            (view as FrameworkElement).Do(x => x.DataContext = null);
            (view as FrameworkContentElement).Do(x => x.DataContext = null);
            (view as ContentPresenter).Do(x => x.Content = null);
        }
    }
}
