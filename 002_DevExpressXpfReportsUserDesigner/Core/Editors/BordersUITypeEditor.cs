using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    /// <summary>The property grid's editor of a control's borders (BordersEditor): the sides drawn, edited two-way.</summary>
    public class BordersUITypeEditor : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(BorderSide), typeof(BordersUITypeEditor),
            new FrameworkPropertyMetadata(BorderSide.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public BorderSide EditValue { get { return (BorderSide)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
    }
}
