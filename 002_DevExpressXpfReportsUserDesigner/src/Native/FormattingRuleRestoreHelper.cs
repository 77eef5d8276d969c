/*
 * Records and restores where a formatting rule sits in the rule lists of a report and its
 * controls. CollectRestoreStyleInfos checks the report's own list and then every control in it,
 * and stores, for each list holding the rule, a finder for the owning diagram item plus the rule's
 * index there. ApplyRestoreStyleInfos later locates each item again through its finder and inserts
 * the rule back at the stored index. Collecting has to run while the rule is still in those lists,
 * since the positions are read from them.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    static class FormattingRuleRestoreHelper {
        internal static void ApplyRestoreStyleInfos(IEnumerable<RestoreInfo> infos, FormattingRule formattingRule) {
            foreach(RestoreInfo restoreInfo in infos) {
                XRControl control = restoreInfo.ControlFinder.FindItem().GetXRObject<XRControl>();
                control.FormattingRules.Insert(restoreInfo.Index, formattingRule);
            }
        }

        internal static IEnumerable<RestoreInfo> CollectRestoreStyleInfos(XtraReportDiagramItem reportDiagramItem, FormattingRule formattingRule) {
            List<RestoreInfo> infos = new List<RestoreInfo>();
            XtraReport report = reportDiagramItem.XRObject;
            // Nothing is gathered unless the report says the rule is attached, so an unattached
            // rule yields an empty list.
            if(report.IsAttachedRule(formattingRule)) {
                if(report.FormattingRules.Contains(formattingRule)) {
                    infos.Add(new RestoreInfo(reportDiagramItem.GetFinder(), report.FormattingRules.IndexOf(formattingRule)));
                }
                foreach(XRControl item in report.AllControls<XRControl>()) {
                    if(item.FormattingRules.Contains(formattingRule)) {
                        infos.Add(new RestoreInfo(reportDiagramItem.Factory.GetModel(item).GetFinder(), item.FormattingRules.IndexOf(formattingRule)));
                    }
                }
            }
            return infos;
        }

        internal class RestoreInfo {
            public readonly DiagramItemFinder ControlFinder;
            public readonly int Index;

            public RestoreInfo(DiagramItemFinder controlFinder, int index) {
                ControlFinder = controlFinder;
                Index = index;
            }
        }
    }
}
