/*
 * Holds two pieces of the report wizard UI: a control with a bindable SelectedTheme, and a
 * template selector that picks the theme page for a ThemesViewModel and the page-setup template
 * for any other item.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    class ReportThemeSelector : Control {
        public static readonly DependencyProperty SelectedThemeProperty = DependencyProperty.Register("SelectedTheme", typeof(ThemeInfo), typeof(ReportThemeSelector),
            new PropertyMetadata(null, (d, e) => ((ReportThemeSelector)d).SelectedThemeChanged()));
        public ThemeInfo SelectedTheme {
            get { return (ThemeInfo)GetValue(SelectedThemeProperty); }
            set { SetValue(SelectedThemeProperty, value); }
        }
        void SelectedThemeChanged() {
        }

        static ReportThemeSelector() {
            // Points the default style key at this type so WPF looks up this control's own
            // implicit style and template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportThemeSelector), new FrameworkPropertyMetadata(typeof(ReportThemeSelector)));
        }
    }

    public class ReportWizardPageTemplateSelector : DataTemplateSelector {
        public DataTemplate ThemePageTemplate { get; set; }
        public DataTemplate PageSetupPageTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Any item that is not a ThemesViewModel, including null, gets the page-setup
            // template.
            if(item is ThemesViewModel)
                return ThemePageTemplate;
            else
                return PageSetupPageTemplate;
        }
    }
}
