/*
 * Lets XAML create a ReportDesignerDocumentSourceConverter, optionally giving it a report storage
 * and a report serializer. Each ProvideValue call returns a new converter.
 */
using System;
using System.Windows.Markup;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportProvider;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentSourceConverterExtension : MarkupExtension {
        public IReportSerializer ReportSerializer { get; set; }
        public IReportStorage ReportStorage { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            ReportDesignerDocumentSourceConverter converter = new ReportDesignerDocumentSourceConverter();
            // Each property is copied only when it is set, so a null one leaves the converter's
            // own value in place.
            if (ReportStorage != null) {
                converter.ReportStorage = ReportStorage;
            }
            if (ReportSerializer != null) {
                converter.ReportSerializer = ReportSerializer;
            }
            return converter;
        }
    }
}
