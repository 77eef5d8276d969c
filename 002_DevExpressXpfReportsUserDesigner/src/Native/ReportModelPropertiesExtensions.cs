/*
 * Registers an attached dependency property that stores a scripts CommandBindingProvider on an
 * XtraReportDiagramItem, with typed static accessors around GetValue and SetValue.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.CodeView.ViewModel;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ReportModelPropertiesExtensions : DependencyObject {
        public static readonly DependencyProperty ScriptsCommandBindingProviderProperty;

        static ReportModelPropertiesExtensions() {
            // The static constructor assigns the out field before any accessor can run. The
            // default value is null, so the getter returns null until the setter is called for
            // that item.
            DependencyPropertyRegistrator<ReportModelPropertiesExtensions>.New()
                .RegisterAttached((XtraReportDiagramItem d) => GetScriptsCommandBindingProvider(d), out ScriptsCommandBindingProviderProperty, (CommandBindingProvider)null);
        }

        public static CommandBindingProvider GetScriptsCommandBindingProvider(XtraReportDiagramItem d) {
            // The cast succeeds for null as well as for a stored provider.
            return (CommandBindingProvider)d.GetValue(ScriptsCommandBindingProviderProperty);
        }

        public static void SetScriptsCommandBindingProvider(XtraReportDiagramItem d, CommandBindingProvider value) {
            d.SetValue(ScriptsCommandBindingProviderProperty, value);
        }
    }
}
