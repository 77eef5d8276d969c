/*
 * Diagram item for the detail band. It uses its own default style, cannot be deleted, supplies a
 * detail-band smart tag and adds the multi-column settings to the band's property list.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Diagram.Core.Layout.Native;
using DevExpress.Xpf.Reports.UserDesigner.Tools;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Editors;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class DetailBandDiagramItem : BandDiagramItem {
        static DetailBandDiagramItem() {
            DependencyPropertyRegistrator<DetailBandDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        protected internal override bool CanDeleteBand { get { return false; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new DetailBandSmartTagViewModel(reportModel);
        }
        protected internal override IEnumerable<PropertyDescriptor> InjectBandProperties(IEnumerable<PropertyDescriptor> baseProperties) {
            // Each InjectProperty call wraps the result of the call inside it, so the properties
            // are injected from the innermost call outward: MultiColumnMode, then
            // MultiColumnLayout, MultiColumnColumnCount (int), MultiColumnColumnWidth and
            // MultiColumnColumnSpacing (both float). Each is read from this item. The nesting
            // fixes that order.
            return ModelPropertyHelper.InjectProperty<DetailBandDiagramItem, float>(
                ModelPropertyHelper.InjectProperty<DetailBandDiagramItem, float>(
                    ModelPropertyHelper.InjectProperty<DetailBandDiagramItem, int>(
                        ModelPropertyHelper.InjectProperty<DetailBandDiagramItem, ColumnLayout>(
                            ModelPropertyHelper.InjectProperty<DetailBandDiagramItem, MultiColumnMode>(baseProperties, this, x => x.MultiColumnMode),
                        this, x => x.MultiColumnLayout),
                    this, x => x.MultiColumnColumnCount),
                this, x => x.MultiColumnColumnWidth),
            this, x => x.MultiColumnColumnSpacing);
        }
    }
}
