/*
 * A templated WPF control that exposes one Ribbon dependency property, null by default. Its look
 * comes from a default style keyed to its own type.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class RibbonPageSelector : Control {
        public static readonly DependencyProperty RibbonProperty;
        static RibbonPageSelector() {
            DependencyPropertyRegistrator<RibbonPageSelector>.New()
                .Register(d => d.Ribbon, out RibbonProperty, (RibbonControl)null)
                .OverrideDefaultStyleKey();
        }
        public RibbonControl Ribbon {
            get { return (RibbonControl)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }
    }
}
