/*
 * View models for two designer dialogs: one for splitting selected table cells and one for
 * choosing a SQL connection through the data source wizard. The split-cells view model is built
 * through ViewModelSource, which lets its virtual editor properties raise change notifications and
 * calls OnMergeCellsBeforeSplitChanged when the merge option changes. It measures the selection
 * once, keeps ColumnCount and RowCount in step with the merge option, and checks them through
 * IDataErrorInfo. The connection view models hold the wizard services, the settings and the data
 * source model, and the SQL variant opens at the connection choice page.
 */
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    [POCOViewModel]
    public class SplitCellsEditorViewModel : IDataErrorInfo {
        /// <summary>
        /// Upper limit for ColumnCount, enforced in GetError.
        /// </summary>
        private const int maxColumnCount = 64;
        
        int selectedColumnCount = 1;
        /// <summary>
        /// Row counts the dialog accepts; the constructor replaces the starting value with {1,
        /// selected row count}.
        /// </summary>
        int[] validRowCount = new[] { 1 }; 

        /// <summary>
        /// Use this factory rather than the protected constructor, so that the POCO wrapper is
        /// created and its property callbacks work.
        /// </summary>
        public static SplitCellsEditorViewModel Create(List<XRTableCell> selectedCells) {
            return ViewModelSource.Create(() => new SplitCellsEditorViewModel(selectedCells));
        }

        protected SplitCellsEditorViewModel(List<XRTableCell> selectedCells) {
            // Merging is offered, and ticked by default, only when the selection can be merged.
            MergeCellsBeforeSplit = MergeCellsBeforeSplitEnabled = TableHelper.CanMergeCells(selectedCells);
            SelectedCells = selectedCells;
            RowCount = 1;

            // Cells that span several rows add the cells they cover, so the counts below include
            // rows reached only through a row span.
            List<XRTableCell> mergedCells = new List<XRTableCell>(selectedCells);
            foreach (XRTableCell cell in selectedCells) {
                if(cell.RowSpan > 1) {
                    mergedCells.AddRange(RowSpanHelper.GetMergedCells(cell));
                }
            }

            // For example, cells A and B in one row plus C in the next give two groups, so
            // selectedColumnCount is 2, SelectedRowCount is 2 and the valid row counts are 1 and
            // 2.
            var groups = mergedCells.GroupBy(cell => cell.Row);
            selectedColumnCount = groups.Max(group => group.Count());
            SelectedRowCount = groups.Count();
            // With a single selected row, both entries are 1, so only 1 is accepted.
            validRowCount = new[] { 1, SelectedRowCount }; 
            
            // The editors start at the values that the merge default set above implies.
            UpdateEditorsValues();
        }

        public List<XRTableCell> SelectedCells { get; private set; }
        public int SelectedRowCount { get; private set; }
        
        #region Editors
        public virtual int ColumnCount { get; set; }
        public virtual int RowCount { get; set; }
        public virtual bool MergeCellsBeforeSplit { get; set; }

        public bool MergeCellsBeforeSplitEnabled { get; private set; }
        #endregion

        protected void OnMergeCellsBeforeSplitChanged() {
            UpdateEditorsValues();
        }
        
        public void Save() {
        }
        public bool CanSave() {
            // Save is enabled only when RowCount is one of the valid counts and HasErrors reports
            // no error.
            return validRowCount.Contains(RowCount) && !this.HasErrors();
        }
                
        /// <summary>
        /// The spin buttons are active only while RowCount lies strictly inside the range from 1 to
        /// SelectedRowCount.
        /// </summary>
        public bool CanSpinDown() {
            return RowCount > 1;
        }
        public bool CanSpinUp() {
            return RowCount < SelectedRowCount;
        }
        /// <summary>
        /// Spinning jumps between the two valid counts instead of stepping by one: down goes to 1,
        /// unless the value is above SelectedRowCount, in which case it is clamped to
        /// SelectedRowCount.
        /// </summary>
        public void SpinDown() {
            RowCount = RowCount > SelectedRowCount ? SelectedRowCount : 1;
        }
        public void SpinUp() {
            // Up goes to SelectedRowCount, but a value below 1 is raised to 1 first.
            RowCount = RowCount < 1 ? 1 : SelectedRowCount;
        }
        /// <summary>
        /// With merging, columns default to twice the widest row and rows to the selected row
        /// count, so 3 columns and 2 rows give 6 and 2; without merging, the defaults are 2 columns
        /// and 1 row.
        /// </summary>
        private void UpdateEditorsValues() {
            if(MergeCellsBeforeSplit) {
                ColumnCount = selectedColumnCount * 2;
                RowCount = SelectedRowCount;
            } else {
                ColumnCount = 2;
                RowCount = 1;
            }
        }
        string IDataErrorInfo.Error {
            get { return null; }
        }
        string IDataErrorInfo.this[string columnName] {
            get { return GetError(columnName); }
        }
        string GetError(string propertyName) {
            // Property names come from expressions, so the checks stay matched if the properties
            // are renamed. With two selected rows, an invalid RowCount gives "Invalid value.
            // Available values: 1, 2".
            if(propertyName == ExpressionHelper.GetPropertyName<SplitCellsEditorViewModel, int>(x => x.RowCount) && !validRowCount.Contains(RowCount)) {
                return "Invalid value. Available values: " + string.Join(", ", validRowCount);
            } else if(propertyName == ExpressionHelper.GetPropertyName<SplitCellsEditorViewModel, int>(x => x.ColumnCount)) {
                // Values below 1 and values above 64 are rejected.
                if(this.ColumnCount < 1 || this.ColumnCount > maxColumnCount)
                    return "Value is out of range";
            }
            return null;
        }
    }

    public class SqlConnectionConfigurationEditorViewModel : ConnectionConfigurationViewModelBase {
        public SqlConnectionConfigurationEditorViewModel(IEnumerable<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase> servicesRegistry, DataSourceWizardSettings dataSourceWizardSettings, IDataSourceModel dataSourceModel) : base(servicesRegistry, dataSourceWizardSettings, dataSourceModel) {
        }

        /// <summary>
        /// The wizard opens at the connection choice page for IDataSourceModel.
        /// </summary>
        public override Type StartPage {
            get {
                return typeof(ChooseConnectionPage<IDataSourceModel>);
            }
        }
    }

    /// <summary>
    /// Base for connection editor view models: all three constructor arguments must be non-null,
    /// and subclasses name the wizard page to open first through StartPage.
    /// </summary>
    public abstract class ConnectionConfigurationViewModelBase : ImmutableObject {
        protected ConnectionConfigurationViewModelBase(IEnumerable<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase> servicesRegistry, DataSourceWizardSettings dataSourceWizardSettings, IDataSourceModel dataSourceModel) {
            Guard.ArgumentNotNull(servicesRegistry, nameof(servicesRegistry));
            Guard.ArgumentNotNull(dataSourceWizardSettings, nameof(dataSourceWizardSettings));
            Guard.ArgumentNotNull(dataSourceModel, nameof(dataSourceModel));
            ServicesRegistry = servicesRegistry;
            DataSourceModel = dataSourceModel;
            DataSourceWizardSettings = dataSourceWizardSettings;
        }
        public IEnumerable<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase> ServicesRegistry { get; private set; }
        public DataSourceWizardSettings DataSourceWizardSettings { get; private set; }
        public abstract Type StartPage { get; }
        /// <summary>
        /// Unlike the other properties, DataSourceModel can be replaced after construction, and its
        /// setter repeats no null check.
        /// </summary>
        public IDataSourceModel DataSourceModel { get; set; }
    }
}
