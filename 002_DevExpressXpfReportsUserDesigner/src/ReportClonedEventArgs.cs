/*
 * Event data that pairs a report with its clone for the handlers that receive it.
 */
using System;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportClonedEventArgs : EventArgs {
        public XtraReport Original { get; private set; }
        public XtraReport Cloned { get; private set; }
        /// <summary>
        /// Stores both references as given, and the private setters keep them unchanged after
        /// construction.
        /// </summary>
        public ReportClonedEventArgs(XtraReport original, XtraReport cloned) {
            Original = original;
            Cloned = cloned;
        }
    }
}
