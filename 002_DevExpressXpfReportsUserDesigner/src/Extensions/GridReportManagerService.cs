/*
 * Builds a report from the grid's columns and binds it to the grid's own data source and data
 * member. GenerateReport fills either the given report or a new one through the column/row wrapper
 * factory. It then calls AssignDataSource so the generated bindings resolve against the grid's
 * data.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.XtraReports.UI;
using Settings = DevExpress.XtraReports.Configuration.Settings;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions
{
    /// <summary>
    /// Report manager service for the grid's TableView. It generates reports from the grid's columns
    /// and binds them to the grid's data source.
    /// </summary>
    [TargetType(typeof(DevExpress.Xpf.Grid.TableView))]
    public class GridReportManagerService : ReportManagerService {
        /// <summary>
        /// Casts the attached TableView to the export factory, so it is only usable once the
        /// service is attached.
        /// </summary>
        XtraExport.Helpers.IGridViewFactory<Xpf.Grid.Printing.ColumnWrapper, Xpf.Grid.Printing.RowBaseWrapper> Factory { get { return (XtraExport.Helpers.IGridViewFactory<Xpf.Grid.Printing.ColumnWrapper, Xpf.Grid.Printing.RowBaseWrapper>)AssociatedObject; } }
        public override void AssignDataSource(XtraReport report) {
            report.DataSource = Factory.GetDataSource();
            report.DataMember = Factory.GetDataMember();
        }
        public override bool HasPreview { get { return true; } }
        public override XtraReport GenerateReport(XtraReport initialReport) {
            initialReport = initialReport != null ? initialReport : new XtraReport();
            // Whether the user designer is set to expression bindings decides how the generator
            // binds the columns.
            bool hasExpressions = DevExpress.XtraReports.UI.DataBindingModeExtensions.HasExpressions(Settings.Default.UserDesignerOptions.DataBindingMode);
            DevExpress.XtraReports.UI.ReportGenerationExtensions<Xpf.Grid.Printing.ColumnWrapper, Xpf.Grid.Printing.RowBaseWrapper>.Generate(initialReport, Factory, null, hasExpressions);
            AssignDataSource(initialReport);
            return initialReport;
        }
    }
}
