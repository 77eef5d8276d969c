// The designer's document views' base and the converter that turns a document source into a report, which
// 002's ReportDesignerClassicView and ReportDesignerDocumentSourceConverterExtension use but the copy lacks.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    // A view that shows the designer's open documents (classic tabs or browser-like).
    public abstract class ReportDesignerDocumentsViewBase : Control { }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportProvider {
    // A document source is a report, a report ID the storage loads, saved layout bytes or a stream,
    // or a report type; each becomes the report the designer opens.
    public class ReportDesignerDocumentSourceConverter : IValueConverter {
        public IReportStorage ReportStorage { get; set; }
        public IReportSerializer ReportSerializer { get; set; } = new DefaultReportSerializer();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(value == null || value is XtraReport)
                return value;
            var id = value as string;
            if(id != null)
                return ReportStorage != null ? ReportStorage.LoadOrFail(id, ReportSerializer) : XtraReport.FromFile(id, true);
            var bytes = value as byte[];
            if(bytes != null)
                return ReportSerializer.Load(bytes);
            var stream = value as Stream;
            if(stream != null)
                return ReportSerializer.Load(stream);
            var type = value as Type;
            if(type != null && typeof(XtraReport).IsAssignableFrom(type))
                return Activator.CreateInstance(type);
            throw new NotSupportedException(string.Format("A {0} is no report source.", value.GetType().Name));
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    // The report manager a host offers (open a report in preview or the designer, start the wizard, store
    // a changed report), which 002's IReportManagerServiceExtensions call but the copy lacks. Either the
    // report or its info is given; with neither and showWizard set, the report wizard starts.
    public interface IReportManagerService {
        void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit, bool showWizard);
        void UpdateReport(ReportInfo info, XtraReport report);
    }
}
