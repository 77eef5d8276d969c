/*
 * Group header band item with its own default style key and a group-header smart tag. It adds the
 * item's Level property to the editable properties, named after GroupHeaderBand.Level, and the
 * base class pushes that Level into the band.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class GroupHeaderBandDiagramItem : GroupBandDiagramItem {
        static GroupHeaderBandDiagramItem() {
            DependencyPropertyRegistrator<GroupHeaderBandDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new GroupHeaderBandSmartTagViewModel(reportModel);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // The name comes from an expression on GroupHeaderBand, so the injected property is
            // listed under the band's own Level name.
            return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.LevelProperty, ExpressionHelper.GetPropertyName<GroupHeaderBand, int>(x => x.Level));
        }
    }
}
