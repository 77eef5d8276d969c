/*
 * Toggle button whose default style is looked up by its own type, so a theme can style it
 * separately from ToggleButton. It is hidden from editor browsing.
 */
using DevExpress.Xpf.Grid.Native;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PGToggleButton : ToggleButton {
        static PGToggleButton() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PGToggleButton), new FrameworkPropertyMetadata(typeof(PGToggleButton)));
        }
        public PGToggleButton() { }
    }
}
