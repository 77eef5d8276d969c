/*
 * Backs the report wizard's column-picking page, which has available and selected lists and add,
 * add-all, remove and remove-all commands. The presenter owns the logic: it fills both lists,
 * turns each command on or off through the Enable methods, and reacts to the click events that the
 * command methods raise. Selecting available columns raises ActiveColumnsChanged, so the presenter
 * can update which buttons are enabled.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.XtraReports.DataProviders;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class SelectColumnsPage : WizardPageBase, ISelectColumnsPageView, IReportWizardPage {
        /// <summary>
        /// Command availability flags. Only the presenter writes them, through the Enable methods,
        /// and the Can methods that POCO command generation pairs with each action read them.
        /// </summary>
        bool canAddAll;
        bool canAdd;
        bool canRemove;
        bool canRemoveAll;

        event EventHandler activeColumnsChanged;
        event EventHandler ISelectColumnsPageView.ActiveColumnsChanged {
            add { activeColumnsChanged += value; }
            remove { activeColumnsChanged -= value; }
        }
        event EventHandler addAllColumnsClicked;
        event EventHandler ISelectColumnsPageView.AddAllColumnsClicked {
            add { addAllColumnsClicked += value; }
            remove { addAllColumnsClicked -= value; }
        }
        event EventHandler addColumnsClicked;
        event EventHandler ISelectColumnsPageView.AddColumnsClicked {
            add { addColumnsClicked += value; }
            remove { addColumnsClicked -= value; }
        }
        event EventHandler removeAllColumnsClicked;
        event EventHandler ISelectColumnsPageView.RemoveAllColumnsClicked {
            add { removeAllColumnsClicked += value; }
            remove { removeAllColumnsClicked -= value; }
        }
        event EventHandler removeColumnsClicked;
        event EventHandler ISelectColumnsPageView.RemoveColumnsClicked {
            add { removeColumnsClicked += value; }
            remove { removeColumnsClicked -= value; }
        }

        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnActiveColumnsChanged")]
        public virtual IEnumerable<ColumnInfo> ActiveAvailableColumns { get; set; }
        public virtual IEnumerable<ColumnInfo> SelectedColumns { get; protected set; }
        /// <summary>
        /// Has no change callback, so selecting columns in the selected list raises no event.
        /// </summary>
        public virtual IEnumerable<ColumnInfo> ActiveSelectedColumns { get; set; }

        public override string Description {
            get {
                return ReportDesignerStringId.ReportWizard_SelectColumns.GetString();
            }
        }

        /// <summary>
        /// Public void methods become bindable commands in the POCO view model. Each one only
        /// raises its click event and leaves moving the columns to the presenter.
        /// </summary>
        public void Add() {
            addColumnsClicked.Raise(this);
        }
        public bool CanAdd() {
            return canAdd;
        }
        public void AddAll() {
            addAllColumnsClicked.Raise(this);
        }
        public bool CanAddAll() {
            return canAddAll;
        }
        public void Remove() {
            removeColumnsClicked.Raise(this);
        }
        public bool CanRemove() {
            return canRemove;
        }
        public void RemoveAll() {
            removeAllColumnsClicked.Raise(this);
        }
        public bool CanRemoveAll() {
            return canRemoveAll;
        }

        protected void OnActiveColumnsChanged() {
            activeColumnsChanged.Raise(this);
        }

        /// <summary>
        /// After a flag changes, RaiseCanExecuteChanged makes the bound command query its Can
        /// method again; without this call the button would keep its old enabled state.
        /// </summary>
        void ISelectColumnsPageView.EnableAddAllColumnsButton(bool enable) {
            canAddAll = enable;
            RaiseCanExecuteChanged(() => AddAll());
        }
        void ISelectColumnsPageView.EnableAddColumnsButton(bool enable) {
            canAdd = enable;
            RaiseCanExecuteChanged(() => Add());
        }
        void ISelectColumnsPageView.EnableRemoveAllColumnsButton(bool enable) {
            canRemoveAll = enable;
            RaiseCanExecuteChanged(() => RemoveAll());
        }
        void ISelectColumnsPageView.EnableRemoveColumnsButton(bool enable) {
            canRemove = enable;
            RaiseCanExecuteChanged(() => Remove());
        }
        void ISelectColumnsPageView.FillAvailableColumns(ColumnInfo[] columns) {
            // Available columns are sorted by display name, while selected columns keep the order
            // the presenter supplies.
            AvailableColumns = columns.OrderBy(x => x.DisplayName);
        }
        void ISelectColumnsPageView.FillSelectedColumns(ColumnInfo[] columns) {
            SelectedColumns = columns;
        }
        ColumnInfo[] ISelectColumnsPageView.GetActiveAvailableColumns() {
            // A null selection comes back as an empty array, so these getters never hand the
            // presenter null.
            return (ActiveAvailableColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
        }
        ColumnInfo[] ISelectColumnsPageView.GetActiveSelectedColumns() {
            return (ActiveSelectedColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
        }
        void ISelectColumnsPageView.ShowWaitIndicator(bool show) { }
    }
}
