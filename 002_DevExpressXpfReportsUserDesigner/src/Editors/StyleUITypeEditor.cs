/*
 * Creates a new report style and registers its diagram model with the report, without showing any
 * dialog.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class StyleUITypeEditor : ICustomDialogService {
        /// <summary>
        /// Returns true in every case; the new style is marked as new, added to Components, and
        /// handed back through value.Value.
        /// </summary>
        public bool ShowDialog(string title, object viewModel) {
            UITypeEditorValue value = (UITypeEditorValue)viewModel;
            XtraReportDiagramItem reportModel = (XtraReportDiagramItem)value.Content;
            XRControlStyle style = new XRControlStyle();
            reportModel.Factory.MarkAsNew(style);
            reportModel.Components.Add((XRComponentDiagramItemBase)reportModel.Factory.GetModel(style));
            value.Value = style;
            return true;
        }
    }
}
