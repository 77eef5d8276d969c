/*
 * Diagram item for an XRBarCode control. It overrides the default style key once per type and
 * passes true to the base constructor. It appends the symbology property to the properties that
 * the base reports as editable. It also turns on a smart tag backed by XRBarCodeSmartTagViewModel.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRBarCodeDiagramItem : SimpleXRControlDiagramItem {
        static XRBarCodeDiagramItem() {
            DependencyPropertyRegistrator<XRBarCodeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public XRBarCodeDiagramItem() : base(true) { }
        public override ImageSource Icon { 
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRBarCode.png", "Images/SVG/Controls/XRBarCode.svg"); } 
        }
        public new XRBarCode XRObject { get { return (XRBarCode)base.XRObject; } }

        /// <summary>
        /// Concat places SymbologyProperty after the base list; Yield wraps it as a one-element
        /// sequence. The result is deferred, so the base sequence is only enumerated when the
        /// caller iterates.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties().Concat(XRDiagramItemProperties.SymbologyProperty.Yield());
        }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        /// <summary>
        /// Builds a new view model on every call, from the report model alone; the item itself is
        /// not passed in.
        /// </summary>
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRBarCodeSmartTagViewModel(reportModel);
        }
    }
}
