using System.Windows;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>Finds the window the designer's dialogs belong to: the window of the given surface element, else the active one.</summary>
    class ReportDesignerActiveWindowFinder : ActiveWindowFinderBase<ReportDesignerActiveWindowFinder> {
        public override Window GetActiveWindow(object context) {
            var element = context as DependencyObject;
            return (element == null ? null : Window.GetWindow(element)) ?? base.GetActiveWindow(context);
        }
    }
}
