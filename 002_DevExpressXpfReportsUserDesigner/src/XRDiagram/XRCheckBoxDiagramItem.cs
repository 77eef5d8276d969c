/*
 * Diagram item for an XRCheckBox control. It passes true to the base constructor, overrides the
 * default style key, exposes the control through a typed XRObject, and turns on a smart tag that
 * uses XRCheckBoxSmartTagViewModel.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRCheckBoxDiagramItem : SimpleXRControlDiagramItem {
        public XRCheckBoxDiagramItem() : base(true) { }
        static XRCheckBoxDiagramItem() {
            DependencyPropertyRegistrator<XRCheckBoxDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public new XRCheckBox XRObject { get { return (XRCheckBox)base.XRObject; } }
        public override ImageSource Icon { 
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRCheckBox.png", "Images/SVG/Controls/XRCheckBox.svg"); } 
        }
        
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        /// <summary>
        /// Creates a fresh view model on every call, built only from the report model rather than
        /// from this item.
        /// </summary>
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRCheckBoxSmartTagViewModel(reportModel);
        }
    }
}
