/*
 * Group footer band item with its own default style key and a group-footer smart tag. It adds the
 * item's Level property to the editable properties, named after GroupFooterBand.Level, and the
 * base class pushes that Level into the band.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Core;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class GroupFooterBandDiagramItem : GroupBandDiagramItem {
        static GroupFooterBandDiagramItem() {
            DependencyPropertyRegistrator<GroupFooterBandDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new GroupFooterBandSmartTagViewModel(reportModel);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // The name comes from an expression on GroupFooterBand, so the injected property is
            // listed under the band's own Level name.
            return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.LevelProperty, ExpressionHelper.GetPropertyName<GroupFooterBand, int>(x => x.Level));
        }
    }
}
