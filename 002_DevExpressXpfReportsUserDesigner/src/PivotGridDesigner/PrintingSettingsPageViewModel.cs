/*
 * Drives the printing settings page: PrintOptions wraps the report's pivot grid, and each change
 * it reports schedules a new preview image. The image comes from an IPivotGridPreviewService
 * rendering against a fixed eight-row sample table, so the preview does not depend on the report's
 * real data source. PreviewLoaded requests the first image once the view's preview is ready.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Data;
    using DevExpress.Xpf.Diagram;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Diagram.Printing.Native;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
    using DevExpress.Mvvm.POCO;

    [POCOViewModel]
    public class PrintingSettingsPageViewModel : PageViewModelBase {
        public static PrintingSettingsPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem) {
            return ViewModelSource.Create(() => new PrintingSettingsPageViewModel(group, pivotGridDiagramItem));
        }
        protected PrintingSettingsPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem) : base(pivotGridDiagramItem, group, "Printing Settings") {
            // The options object edits the report's own pivot grid, so changes made here take
            // effect on the report and are not held on a copy.
            this.options = new PrintOptions(pivotGridDiagramItem.XRObject);
            this.options.PrintOptionsChanged += (s, e) => UpdatePreview();
            // Built once per page and reused for every preview rendering.
            this.previewDataSource = CreatePreviewDataSource();
        }
        public override string Description { get { return string.Empty; } }

        readonly PrintOptions options;
        public PrintOptions Options { get { return options; } }

        readonly object previewDataSource;
        public virtual ImageSource PreviewImage { get; set; }
        public object PreviewDataSource { get { return previewDataSource; } }

        public void PreviewLoaded() {
            UpdatePreview();
        }

        object CreatePreviewDataSource() {
            // Invariant culture keeps the sample values independent of the machine's regional
            // settings.
            var dataTable = new DataTable() { Locale = CultureInfo.InvariantCulture }; 
            dataTable.Columns.Add("Category Name", typeof(string));
            dataTable.Columns.Add("Product Name", typeof(string));
            dataTable.Columns.Add("Year", typeof(int));
            dataTable.Columns.Add("Sale", typeof(float));
            dataTable.Columns.Add("Quantity", typeof(int));
            // Every sample row leaves Employee Name null.
            dataTable.Columns.Add("Employee Name", typeof(string));
            dataTable.Rows.Add(new object[] { "Beverages", "Chai", 1995, 5070.6, 319, null });
            dataTable.Rows.Add(new object[] { "Beverages", "Chai", 1996, 6295.5, 399, null });
            dataTable.Rows.Add(new object[] { "Beverages", "Ipoh Coffee", 1995, 10034.9, 228, null });
            dataTable.Rows.Add(new object[] { "Beverages", "Ipoh Coffee", 1996, 8560.6, 216, null });
            dataTable.Rows.Add(new object[] { "Confections", "Chocolade", 1995, 1282.01, 130, null });
            dataTable.Rows.Add(new object[] { "Confections", "Chocolade", 1996, 86.7, 8, null });
            dataTable.Rows.Add(new object[] { "Confections", "Scottish Breads", 1995, 3909, 380, null });
            dataTable.Rows.Add(new object[] { "Confections", "Scottish Breads", 1996, 4175, 354, null });
            return dataTable.DefaultView;
        }
        void UpdatePreview() {
            // The image is built later on the dispatcher of the calling thread, after the code
            // that raised the change has returned, rather than inside the change notification
            // itself.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() => {
               PreviewImage = this.GetService<IPivotGridPreviewService>().CreatePreviewImage();
            }));
        }
    }
}
