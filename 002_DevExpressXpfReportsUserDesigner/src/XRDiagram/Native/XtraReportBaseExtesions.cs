/*
 * Lists the diagram models, built by the factory, of the components enumerated under the report's
 * bands that implement ISupportSyncProperties. Each component is cast to XRControl, and the
 * sequence is evaluated lazily.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    static class XtraReportBaseExtesions {
        public static IEnumerable<ISupportSyncProperties> EnumerateSupportSyncProperties(this XtraReportBase reportBase, XRControlModelFactory factory) {
            var list = new NestedComponentEnumerator(reportBase.Bands).Cast<XRControl>().Select(factory.GetModel).OfType<ISupportSyncProperties>();
            return list;
        }
    }
}
