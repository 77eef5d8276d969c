/*
 * Extensions that find a control's default bindable property name and its owning report, either as
 * a report object or as a diagram container item.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.UI;
    public static class XRControlToReportExtensions {
        public static string GetDefaultBindablePropertyName(this XRControl control) {
            // The first DefaultBindablePropertyAttribute among the control's type descriptor
            // attributes wins; without one, the name of the Text property is returned.
            foreach(var attribute in System.ComponentModel.TypeDescriptor.GetAttributes(control)) {
                var bindableAttribute = attribute as DefaultBindablePropertyAttribute;
                if(bindableAttribute != null)
                    return bindableAttribute.Name;
            }
            return ExpressionHelper.GetPropertyName((XRTableCell x) => x.Text);
        }
        /// <summary>
        /// A detail report band counts as its own report; any other control returns its Report.
        /// </summary>
        public static XtraReportBase GetReport(this XRControl control) { return control is DetailReportBand ? (XtraReportBase)control : control.Report; }
        public static IXRDiagramContainer GetReport(this XRControlDiagramItem xrItem) {
            // Returns null when the item has no diagram or the diagram has no root item.
            var xrReport = XRDiagramItemBase.GetDiagram(xrItem).With(x => x.RootItem);
            if(xrReport == null) return null;
            var subReport = GetReport(xrItem.XRObject);
            if(subReport == xrReport.XRObject) return xrReport;
            // A control inside a detail report band resolves to that band's diagram model, looked
            // up through the root item's factory.
            return subReport != xrReport.XRObject ? (IXRDiagramContainer)xrReport.Factory.GetModel(subReport) : xrReport;
        }
    }
}
