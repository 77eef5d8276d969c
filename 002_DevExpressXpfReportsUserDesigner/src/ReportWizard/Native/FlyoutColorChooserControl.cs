/*
 * Flyout content that edits the base color of a custom color scheme. On load it copies the
 * scheme's base color into Color, a bound editor changes Color, and ApplyCommand writes it back to
 * the scheme before closing the enclosing flyout. CancelCommand closes without writing, so the
 * scheme keeps its old color while Color keeps the edit until the next load.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Editors.Flyout.Native;
using DevExpress.XtraReports.Wizards.ColorSchemes;
using System.Drawing;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class FlyoutColorChooserControl : Control<FlyoutColorChooserControl> {
        public static readonly DependencyProperty CustomColorSchemeProperty;
        public static readonly DependencyProperty ColorProperty;
        public ColorScheme CustomColorScheme {
            get { return (ColorScheme)GetValue(CustomColorSchemeProperty); }
            set { SetValue(CustomColorSchemeProperty, value); }
        }
        public Color Color {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }
        public ICommand ApplyCommand { get; }
        public ICommand CancelCommand { get; }

        public FlyoutColorChooserControl() {
            ApplyCommand = DelegateCommandFactory.Create(Apply, CanApply);
            CancelCommand = DelegateCommandFactory.Create(Cancel);

            Loaded += OnLoaded;
        }


        static FlyoutColorChooserControl() {
            DependencyPropertyRegistrator<FlyoutColorChooserControl>.New()
                .Register(d => d.CustomColorScheme, out CustomColorSchemeProperty, (ColorScheme)null)
                .Register(d => d.Color, out ColorProperty, Color.Transparent);
        }

        /// <summary>
        /// Color is refreshed only on Loaded; setting CustomColorScheme later does not update it.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e) {
            if(CustomColorScheme != null) {
                Color = CustomColorScheme.BaseColor;
            }
        }

        /// <summary>
        /// Apply stays disabled while no scheme is set, so it never runs with a null
        /// CustomColorScheme.
        /// </summary>
        bool CanApply() {
            return CustomColorScheme != null;
        }

        void Apply() {
            CustomColorScheme.SetBaseColor(Color);
            CloseFlyout();
        }

        void Cancel() {
            CloseFlyout();
        }

        /// <summary>
        /// The control must sit inside a FlyoutContainerControl that has a Flyout; closing sets
        /// IsOpen to false on that flyout.
        /// </summary>
        void CloseFlyout() {
            var container = LayoutHelper.FindParentObject<FlyoutContainerControl>(this);
            var flyout = container.Flyout;
            flyout.IsOpen = false;
        }
    }
}
