/*
 * Templated control whose only state is the ReportModel dependency property, a report diagram item
 * defaulting to null. The default style key override means its visual tree comes from a theme
 * style, which can bind to ReportModel.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ScriptingControl : Control {
        public static readonly DependencyProperty ReportModelProperty;

        static ScriptingControl() {
            // The registrator result is not stored, because registration only needs to fill
            // ReportModelProperty through the out parameter.
            DependencyPropertyRegistrator<ScriptingControl>.New()
                .Register(x => x.ReportModel, out ReportModelProperty, default(XtraReportDiagramItem))
                .OverrideDefaultStyleKey();
        }

        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
    }
}
