/*
 * View model for the master-detail wizard page where the user chooses summary functions per
 * column. The presenter supplies queries, columns and a ColumnSummariesSet. The page shows a copy
 * of that set in an ObservableCollection and mirrors adds and removes made to the copy back into
 * the set, raising ColumnSummariesChanged after user edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailChooseSummaryOptionsPage : WizardPageBase, IMasterDetailChooseSummaryOptionsPageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_MasterDetailConfigurePage.GetString(); }
        }
        public virtual IEnumerable<MasterDetailQueryInfo> AvailableQueries { get; protected set; }
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public virtual ObservableCollection<ColumnSummaries> Summaries { get; protected set; }
        public virtual MasterDetailQueryInfo SelectedQuery { get; set; }
        public virtual bool IgnoreNullValues { get; set; }
        public virtual IEnumerable<SummaryFunc> AvailableSummaryFunctions { get { return availableSummaryFunctions; } }
        event EventHandler columnSummariesChanged;
        event EventHandler selectedQueryChanged;
        event EventHandler IMasterDetailChooseSummaryOptionsPageView.ColumnSummariesChanged { add { columnSummariesChanged += value; } remove { columnSummariesChanged -= value; } }
        event EventHandler IMasterDetailChooseSummaryOptionsPageView.SelectedQueryChanged { add { selectedQueryChanged += value; } remove { selectedQueryChanged -= value; } }
        readonly IEnumerable<SummaryFunc> availableSummaryFunctions;
        /// <summary>
        /// The presenter's set, kept in step with Summaries by OnSummariesCollectionChanged.
        /// </summary>
        ColumnSummariesSet summaries;
        void IMasterDetailChooseSummaryOptionsPageView.Initialize(IEnumerable<MasterDetailQueryInfo> queries) {
            AvailableQueries = queries;
        }
        /// <summary>
        /// Unhooks the handler from the previous collection, if any, so edits to an old collection
        /// no longer reach the new set. The handler is attached only after the copy is built, so
        /// the initial items are not added to the set a second time.
        /// </summary>
        void IMasterDetailChooseSummaryOptionsPageView.FillColumnSummaries(ColumnSummariesSet summaries) {
            Summaries.Do(x => x.CollectionChanged -= OnSummariesCollectionChanged);
            this.summaries = summaries;
            Summaries = new ObservableCollection<ColumnSummaries>(summaries);
            Summaries.CollectionChanged += OnSummariesCollectionChanged;
        }
        void IMasterDetailChooseSummaryOptionsPageView.SetAvailableColumns(ColumnInfo[] columns) {
            AvailableColumns = columns;
        }
        protected void OnSelectedQueryChanged() { selectedQueryChanged.Raise(this); }
        /// <summary>
        /// Raises the change event only when the item is already in Summaries, that is, once the
        /// add has gone through the collection and the handler has copied it into the set.
        /// </summary>
        public void OnNewColumnSummariesAdded(ColumnSummaries columnSummaries) {
            if(!Summaries.Contains(columnSummaries)) return;
            columnSummariesChanged.Raise(this);
        }
        /// <summary>
        /// Null or unknown items are ignored. Remove fires the collection handler, which drops the
        /// item from the set before the event is raised, so listeners see the updated set.
        /// </summary>
        public void RemoveColumnSummaries(ColumnSummaries columnSummaries) {
            if(columnSummaries == null) return;
            if(!Summaries.Contains(columnSummaries)) return;
            Summaries.Remove(columnSummaries);
            columnSummariesChanged.Raise(this);
        }
        /// <summary>
        /// Only Add and Remove actions are copied to the set; other collection actions leave it
        /// unchanged.
        /// </summary>
        void OnSummariesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(e.Action == NotifyCollectionChangedAction.Add) e.NewItems.Cast<ColumnSummaries>().ForEach(x => { summaries.Add(x); });
            else if(e.Action == NotifyCollectionChangedAction.Remove) e.OldItems.Cast<ColumnSummaries>().ForEach(x => { summaries.Remove(x); });
        }
    }
}
