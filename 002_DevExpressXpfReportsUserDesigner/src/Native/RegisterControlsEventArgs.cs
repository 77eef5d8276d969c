/*
 * Carries a control model factory and its report to RegisterControls handlers; both are set once
 * in the constructor and cannot be changed from outside.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class RegisterControlsEventArgs : EventArgs {
        public XRControlModelFactory Factory { get; private set; }
        public XtraReport Report { get; private set; }
        public RegisterControlsEventArgs(XtraReport report, XRControlModelFactory factory) {
            Report = report;
            Factory = factory;
        }
    }
}
