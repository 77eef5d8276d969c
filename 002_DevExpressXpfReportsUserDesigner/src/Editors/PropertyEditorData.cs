/*
 * A WPF multi-value converter that puts the report diagram item and the report object behind the
 * selected model into a PropertyEditorData for property editors. A markup extension lets XAML
 * create the converter inline.
 */
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class PropertyEditorData {
        public XtraReportDiagramItem ReportModel { get; set; }
        public object SelectedComponent { get; set; }
        public object Value { get; set; }
    }

    public class PropertyEditorDataConverter : System.Windows.Data.IMultiValueConverter {
        /// <summary>
        /// Expects values[0] to be the XtraReportDiagramItem and values[1] the selected
        /// IMultiModel. It returns null while any input is null or unset, and leaves Value unset.
        /// </summary>
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;

            var xrDiagram = (XtraReportDiagramItem)values[0];
            var multiModel = (IMultiModel)values[1];

            var data = new PropertyEditorData() {
                ReportModel = xrDiagram,
                SelectedComponent = multiModel.GetUnderlyingXRObject<object>()
            };
            return data;
        }
        /// <summary>
        /// The conversion is one-way only.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new System.NotSupportedException();
        }
    }

    public class PropertyEditorDataConverterExtension : MarkupExtension<PropertyEditorDataConverter> { }
}
