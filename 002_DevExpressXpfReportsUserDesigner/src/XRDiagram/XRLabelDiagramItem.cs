/*
 * Diagram item for a report label whose text is handled as multiline lines that are written back
 * to the label. Initialization turns on multiline editing and binds the Lines aspect one way to
 * the label's Lines property. It then seeds the aspect with the label's original lines. The same
 * Lines property is also added to the editable property list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRLabelDiagramItem : SimpleXRControlDiagramItem {
        static XRLabelDiagramItem() {
            DependencyPropertyRegistrator<XRLabelDiagramItem>.New().OverrideDefaultStyleKey();
        }
        public XRLabelDiagramItem() : base(true) { }
        public new XRLabel XRObject { get { return (XRLabel)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRLabel.png", "Images/SVG/Controls/XRLabel.svg"); } }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRLabelSmartTagViewModel(reportModel);
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            TextItemAspect.SetIsMultiline(this, true);
            // The lines are captured before the binding is set. Attaching a OneWayToSource binding
            // pushes the item's current aspect value into XRLabel.Lines, which would otherwise
            // overwrite the label's real text.
            var lines = XRObject.Lines;
            BindingOperations.SetBinding(this, TextItemAspect.LinesProperty,
                new Binding(BindableBase.GetPropertyName<string[]>(() => XRObject.Lines)) {
                    Source = XRObject,
                    Mode = BindingMode.OneWayToSource
                });
            // Writing the captured lines into the aspect shows them in the item, and the binding
            // carries them back to the label.
            TextItemAspect.SetLines(this, lines);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Adds a Lines descriptor, named after XRLabel.Lines, to the properties the base item
            // exposes for editing.
            return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.LinesProperty, ExpressionHelper.GetPropertyName<XRLabel, string[]>(x => x.Lines), false);
        }
    }
}
