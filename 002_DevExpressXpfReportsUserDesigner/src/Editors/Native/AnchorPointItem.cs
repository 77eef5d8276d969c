/*
 * Wraps a chart annotation anchor point as a list item with a localized name and an image picked
 * by its enabled state, and shows a tooltip only while the item is disabled.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Windows.Controls;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;

    public class AnchorPointItem : ChartElementItem {
        readonly bool enabled;
        readonly string toolTip;

        public AnchorPointItem(AnnotationAnchorPoint item, bool enabled, string toolTip)
            : base(item, StringResourcesUtils.GetStringId(item), WinImageHelper.GetImageSource(ImageResourcesUtils.GetImageFromResources(item, enabled))) {
            this.enabled = enabled;
            this.toolTip = toolTip;
        }

        public bool Enabled { get { return enabled; } }
        /// <summary>
        /// Returns null while enabled, so the stored tooltip text explains only why a disabled
        /// anchor point can't be chosen.
        /// </summary>
        public string ToolTip { get { return enabled ? null : toolTip; } }
    }
}
