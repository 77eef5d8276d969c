/*
 * Diagram item for a report sparkline control. It registers its own default style key and casts
 * the wrapped object to XRSparkline. It adds a sparkline view entry to the editable properties and
 * supplies the sparkline icon as a PNG and an SVG resource. Its smart tag is always enabled and is
 * built by XRSparkLineSmartTagViewModel from the report model.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Utils;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRSparklineDiagramItem : SimpleXRControlDiagramItemBase {
        static XRSparklineDiagramItem() {
            // Overriding the style key makes WPF look up a template keyed to this type.
            DependencyPropertyRegistrator<XRSparklineDiagramItem>.New().OverrideDefaultStyleKey();
        }
        public XRSparklineDiagramItem() : base(false) { }
        public new XRSparkline XRObject {
            get { return (XRSparkline)base.XRObject; }
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // The sparkline view descriptor is appended after all of the base item's editable
            // properties.
            return base.GetEditableProperties().Concat(LinqExtensions.Yield(XRDiagramItemProperties.SparklineViewProperty));
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRSparkline.png", "Images/SVG/Controls/XRSparkline.svg"); } }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            // The smart tag view model receives the whole report model, not just this item.
            return new XRSparkLineSmartTagViewModel(reportModel);
        }
    }
}
