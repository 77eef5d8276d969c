/*
 * Converts a selection multi-model into a one-element sequence holding the diagram model of a
 * related report control. For a DetailReportBand that control is the Detail band, and for another
 * band it is the group header just before it. The result is null when the selection is not a
 * control item in an XRDiagramControl or when no related control exists.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Mvvm.Native;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Reporting;
    using DevExpress.XtraReports.Native;
    public class SelectionModelToRootDrillDownControlConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // With passes null through, so a value that is not an IMultiModel, or an underlying
            // item that is not an XRControlDiagramItem, leaves item null.
            XRControlDiagramItem item = (value as IMultiModel).With(x => x.GetUnderlyingItem() as XRControlDiagramItem);
            if(item == null || !(item.GetDiagram() is XRDiagramControl))
                return null;
            XRDiagramControl diagram = (XRDiagramControl)item.GetDiagram();
            XRControl rootControl = GetRootControl(item.XRObject);
            if(rootControl == null)
                return null;
            // The factory looks up the diagram model of the control, and Yield wraps it as a
            // sequence with one element.
            return diagram.RootItem.Factory.GetModel(rootControl).Yield<XRDiagramItem>();
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        /// <summary>
        /// The checks run in order. A VerticalBandsContainer gives null, and a DetailReportBand
        /// maps to the Detail band of its Report. Any other band maps to the band before it only if
        /// that band is a GroupHeaderBand, so a detail band after a page header gives null.
        /// Controls that are not bands also give null.
        /// </summary>
        XRControl GetRootControl(XRControl control) {
            if(control is VerticalBandsContainer)
                return null;
            if(control is DetailReportBand)
                return control.Report.Bands[BandKind.Detail];
            Band band = control as Band;
            if(band == null)
                return null;
            return band.GetPreviousBand() as GroupHeaderBand;
        }
    }
}
