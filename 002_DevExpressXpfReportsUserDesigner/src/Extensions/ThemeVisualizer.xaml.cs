using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions
{
    /// <summary>
    /// Interaction logic for ThemeVisualizer.xaml
    /// </summary>
    public partial class ThemeVisualizer : UserControl {
        public ThemeVisualizer() {
            // Loads the XAML markup, which holds only an empty Grid.
            InitializeComponent();
        }
    }
}
