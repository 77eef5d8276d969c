/*
 * Groups six XRControlStyle fields: header, group header, even and odd detail rows, group footer
 * and footer.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    class ReportStyles {
        public XRControlStyle Header;
        public XRControlStyle GroupHeader;
        public XRControlStyle DetailEven;
        public XRControlStyle DetailOdd;
        public XRControlStyle GroupFooter;
        public XRControlStyle Footer;
    }
}
