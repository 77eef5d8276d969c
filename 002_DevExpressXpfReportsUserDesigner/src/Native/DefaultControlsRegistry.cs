/*
 * Static event hook that hands subscribers a control model factory and its report each time
 * registration is raised.
 */
using System;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DefaultControlsRegistry {
        /// <summary>
        /// Occurs when report items instances are creating.
        /// </summary>
        public static event EventHandler<RegisterControlsEventArgs> RegisterControls;

        /// <summary>
        /// The sender is null because the event is static; the report passed on is the factory's
        /// ReportItem.XRObject.
        /// </summary>
        public static void RaiseRegisterControls(XRControlModelFactory factory) {
            MayBe.Do(RegisterControls, x => x(null, new RegisterControlsEventArgs(factory.ReportItem.XRObject, factory)));
        }
    }
}
