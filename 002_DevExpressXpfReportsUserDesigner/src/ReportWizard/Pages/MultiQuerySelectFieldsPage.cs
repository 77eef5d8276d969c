/*
 * Backs the report wizard page where the user picks a table and its fields from a multi-query data
 * source, as the POCO view model behind IMultiQuerySelectFieldsPageView. The presenter fills the
 * tables and columns. A change to SelectedTable calls OnSelectedTableChanged by POCO convention,
 * which raises ActiveTableChanged so the presenter can reload the columns.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MultiQuerySelectFieldsPage : WizardPageBase, IMultiQuerySelectFieldsPageView, IReportWizardPage {
        event System.EventHandler activeTableChanged;
        event System.EventHandler IMultiQuerySelectFieldsPageView.ActiveTableChanged {
            add { activeTableChanged += value; }
            remove { activeTableChanged -= value; }
        }

        public override string Description {
            get {
                return ReportDesignerStringId.ReportWizard_MultiQuerySelectFieldsPage.GetString();
            }
        }
        public virtual IEnumerable<TableInfo> AvailableTables { get; protected set; }
        public virtual string SelectedTable { get; set; }
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public virtual IEnumerable<string> SelectedColumns { get; set; }

        protected void OnSelectedTableChanged() {
            activeTableChanged.Raise(this);
        }

        void IMultiQuerySelectFieldsPageView.FillColumns(ColumnInfo[] columns) {
            AvailableColumns = columns;
        }
        void IMultiQuerySelectFieldsPageView.FillTables(TableInfo[] tables) {
            AvailableTables = tables;

            // Preselects the first table's name, or null when the array is empty, because With
            // passes null through.
            SelectedTable = tables
                .FirstOrDefault()
                .With(x => x.Name);
        }
        string[] IMultiQuerySelectFieldsPageView.GetSelectedColumns() {
            return SelectedColumns.ToArray();
        }
        void IMultiQuerySelectFieldsPageView.SetSelectedColumns(string[] columns) {
            // Keeps only names that exist in AvailableColumns, in AvailableColumns order. For
            // example, asking for A and Z when A and B are available selects just A.
            SelectedColumns = AvailableColumns
                .Where(x => columns.Contains(x.Name))
                .Select(x => x.Name)
                .ToArray();
        }
    }
}
