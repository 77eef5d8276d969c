/*
 * Lets code raise and listen for a "data bindings changed" signal for a report control. The
 * invalidator for a control is obtained from a static WrappersManager, which is given the control
 * and a factory that makes a new invalidator.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class XRControlInvalidator {
        static readonly WrappersManager<XRControl, XRControlInvalidator> invalidators = new WrappersManager<XRControl, XRControlInvalidator>();
        public event EventHandler DataBindingsInvalidated;

        public static void GetInvalidator(XRControl xrControl, out XRControlInvalidator invalidator) {
            invalidator = XRControlInvalidator.invalidators.Wrap(xrControl, _ => new XRControlInvalidator());
        }

        /// <summary>
        /// Raises DataBindingsInvalidated with empty arguments. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        public void InvalidateDataBindings() {
            if (DataBindingsInvalidated != null)
                DataBindingsInvalidated(this, EventArgs.Empty);
        }
    }
}
