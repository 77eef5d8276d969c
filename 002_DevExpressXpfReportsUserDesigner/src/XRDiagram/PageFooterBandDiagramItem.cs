/*
 * Page footer band item that inherits all of the page header item's behavior.
 */
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class PageFooterBandDiagramItem : PageHeaderBandDiagramItem {
    }
}
