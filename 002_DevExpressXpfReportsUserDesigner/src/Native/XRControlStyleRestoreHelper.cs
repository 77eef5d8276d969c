/*
 * Records which controls of a report use a given style as Style, EvenStyle or OddStyle, and later
 * attaches the style to those controls again. Controls are remembered by diagram item finders, not
 * direct references. CollectRestoreStyleInfos must run first; ApplyRestoreStyleInfos later
 * resolves each finder to the current item.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections.Generic;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports.UI;
    static class XRControlStyleRestoreHelper {
        internal static void ApplyRestoreStyleInfos(IEnumerable<RestoreInfo> infos, XRControlStyle style) {
            foreach(var info in infos) {
                // The finder must resolve to an item; its control gets the style back in each slot
                // recorded in Kind.
                var diagramItem = info.ControlFinder.FindItem();
                var control = diagramItem.GetXRObject<XRControl>();
                if(info.Kind.HasFlag(StyleKind.Style))
                    control.Styles.Style = style;
                if(info.Kind.HasFlag(StyleKind.EvenStyle))
                    control.Styles.EvenStyle = style;
                if(info.Kind.HasFlag(StyleKind.OddStyle))
                    control.Styles.OddStyle = style;
            }
        }
        internal static IEnumerable<RestoreInfo> CollectRestoreStyleInfos(XtraReportDiagramItem reportDiagramItem, XRControlStyle style) {
            var result = new List<RestoreInfo>();
            // Nothing is collected when the style is not attached to the report.
            if(reportDiagramItem.XRObject.IsAttachedStyle(style)) {
                foreach(var control in reportDiagramItem.XRObject.AllControls<XRControl>()) {
                    // Flags are combined, so a control that uses the style as both even and odd
                    // style records EvenStyle | OddStyle, value 6.
                    var kind = StyleKind.None;
                    if(control.Styles.Style == style)
                        kind |= StyleKind.Style;
                    if(control.Styles.EvenStyle == style)
                        kind |= StyleKind.EvenStyle;
                    if(control.Styles.OddStyle == style)
                        kind |= StyleKind.OddStyle;
                    // Controls that use the style in no slot are skipped.
                    if(kind != StyleKind.None)
                        result.Add(new RestoreInfo(reportDiagramItem.Factory.GetModel(control).GetFinder(), kind));
                }
            }
            return result;
        }
        /// <summary>
        /// Pairs a control's finder with the style slots that control used.
        /// </summary>
        internal class RestoreInfo {
            readonly DiagramItemFinder controlFinder;
            readonly StyleKind kind;
            public RestoreInfo(DiagramItemFinder controlFinder, StyleKind kind) {
                this.controlFinder = controlFinder;
                this.kind = kind;
            }
            public DiagramItemFinder ControlFinder { get { return controlFinder; } }
            public StyleKind Kind { get { return kind; } }
        }
        [Flags]
        internal enum StyleKind {
            None = 0,
            Style = 1,
            EvenStyle = 2,
            OddStyle = 4
        }
    }
}
