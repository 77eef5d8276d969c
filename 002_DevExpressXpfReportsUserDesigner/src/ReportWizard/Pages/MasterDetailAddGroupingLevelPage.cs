/*
 * View model for the master-detail wizard page where the user picks a query, selects columns and
 * builds grouping levels. A presenter on the other side of IAddGroupingLevelPageView and
 * IMasterDetailAddGroupingLevelPageView fills in queries, columns and levels, and reads the user's
 * selection back. User actions flow the other way: each command method raises a private event that
 * the explicitly implemented interface events expose, and selection changes raise events through
 * the POCO On…Changed convention. The presenter decides which buttons are enabled by calling the
 * Enable methods, which store a flag that the matching Can method returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailAddGroupingLevelPage : WizardPageBase, IMasterDetailAddGroupingLevelPageView, IAddGroupingLevelPageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_MasterDetailAddGroupingLevelPage.GetString(); }
        }
        public virtual IEnumerable<MasterDetailQueryInfo> AvailableQueries { get; protected set; }
        public virtual MasterDetailQueryInfo SelectedQuery { get; set; }
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public virtual IEnumerable<ColumnInfo> SelectedColumns { get; set; }
        public virtual IEnumerable<GroupingLevelInfo> Groups { get; protected set; }
        public virtual GroupingLevelInfo SelectedGroup { get; set; }
        event EventHandler activeGroupingLevelChanged;
        event EventHandler activeAvailableColumnsChanged;
        event EventHandler addGroupingLevelClicked;
        event EventHandler combineGroupingLevelClicked;
        event EventHandler groupingLevelDownClicked;
        event EventHandler groupingLevelUpClicked;
        event EventHandler removeGroupingLevelClicked;
        event EventHandler selectedQueryChanged;
        /// <summary>
        /// Each explicit interface event only adds or removes handlers on its private backing
        /// event. The page itself raises the event, while outside code sees it only through the
        /// interface.
        /// </summary>
        event EventHandler IAddGroupingLevelPageView.ActiveAvailableColumnsChanged { add { activeAvailableColumnsChanged += value; } remove{ activeAvailableColumnsChanged -= value; } }
        event EventHandler IAddGroupingLevelPageView.ActiveGroupingLevelChanged { add { activeGroupingLevelChanged += value; } remove { activeGroupingLevelChanged -= value; } }
        event EventHandler IAddGroupingLevelPageView.AddGroupingLevelClicked { add { addGroupingLevelClicked += value; } remove { addGroupingLevelClicked -= value; } }
        event EventHandler IAddGroupingLevelPageView.CombineGroupingLevelClicked { add { combineGroupingLevelClicked += value; } remove { combineGroupingLevelClicked -= value; } }
        event EventHandler IAddGroupingLevelPageView.GroupingLevelDownClicked { add { groupingLevelDownClicked += value; } remove { groupingLevelDownClicked -= value; } }
        event EventHandler IAddGroupingLevelPageView.GroupingLevelUpClicked { add { groupingLevelUpClicked += value; } remove { groupingLevelUpClicked -= value; } }
        event EventHandler IAddGroupingLevelPageView.RemoveGroupingLevelClicked { add { removeGroupingLevelClicked += value; } remove { removeGroupingLevelClicked -= value; } }
        event EventHandler IMasterDetailAddGroupingLevelPageView.SelectedQueryChanged { add { selectedQueryChanged += value; } remove { selectedQueryChanged -= value; } }
        /// <summary>
        /// Enabled state of each grouping-level command, set only by the Enable methods below and
        /// returned by the matching Can method. All start false, so the commands stay disabled
        /// until the presenter enables them.
        /// </summary>
        bool canAddLevel;
        bool canCombineLevel;
        bool canMoveDown;
        bool canMoveUp;
        bool canRemove;
        void IMasterDetailAddGroupingLevelPageView.Initialize(IEnumerable<MasterDetailQueryInfo> queries) {
            AvailableQueries = queries;
        }
        /// <summary>
        /// Each fill wraps the array in a new ObservableCollection and assigns it, so the bound
        /// list is replaced as a whole rather than edited in place.
        /// </summary>
        void IAddGroupingLevelPageView.FillAvailableColumns(ColumnInfo[] columns) {
            AvailableColumns = new ObservableCollection<ColumnInfo>(columns);
        }
        void IAddGroupingLevelPageView.FillGroupingLevels(GroupingLevelInfo[] groupingLevels) {
            Groups = new ObservableCollection<GroupingLevelInfo>(groupingLevels);
        }
        /// <summary>
        /// Returns an empty array, never null, when nothing is selected, so the presenter can
        /// iterate the result directly.
        /// </summary>
        ColumnInfo[] IAddGroupingLevelPageView.GetActiveAvailableColumns() {
            return (SelectedColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
        }
        GroupingLevelInfo IAddGroupingLevelPageView.GetActiveGroupingLevel() {
            return SelectedGroup;
        }
        void IAddGroupingLevelPageView.SetActiveGroupingLevel(GroupingLevelInfo groupingLevel) {
            SelectedGroup = groupingLevel;
        }
        void IAddGroupingLevelPageView.ShowWaitIndicator(bool show) {
        }
        /// <summary>
        /// Stores the flag first and then asks for the AddLevel command to re-query CanAddLevel, so
        /// the re-query sees the new value. The other Enable methods follow the same pattern.
        /// </summary>
        void IAddGroupingLevelPageView.EnableAddGroupingLevelButton(bool enable) {
            canAddLevel = enable;
            RaiseCanExecuteChanged(() => AddLevel());
        }
        void IAddGroupingLevelPageView.EnableCombineGroupingLevelButton(bool enable) { 
            canCombineLevel = enable;
            RaiseCanExecuteChanged(() => CombineLevel());
        }
        void IAddGroupingLevelPageView.EnableGroupingLevelDown(bool enable) {
            canMoveDown = enable;
            RaiseCanExecuteChanged(() => MoveDown());
        }
        void IAddGroupingLevelPageView.EnableGroupingLevelUp(bool enable) {
            canMoveUp = enable;
            RaiseCanExecuteChanged(() => MoveUp());
        }
        void IAddGroupingLevelPageView.EnableRemoveGroupingLevelButton(bool enable) {
            canRemove = enable;
            RaiseCanExecuteChanged(() => RemoveLevel());
        }
        /// <summary>
        /// By the POCO view-model convention, each public method here becomes a command and the Can
        /// method with the matching name is its can-execute check. The command only raises the
        /// event and leaves the actual change to the presenter.
        /// </summary>
        public void AddLevel() { addGroupingLevelClicked.Raise(this); }
        public bool CanAddLevel() { return canAddLevel; }
        public void CombineLevel() { combineGroupingLevelClicked.Raise(this); }
        public bool CanCombineLevel() { return canCombineLevel; }
        public void MoveDown() { groupingLevelDownClicked.Raise(this); }
        public bool CanMoveDown() { return canMoveDown; }
        public void MoveUp() { groupingLevelUpClicked.Raise(this); }
        public bool CanMoveUp() { return canMoveUp; }
        public void RemoveLevel() { removeGroupingLevelClicked.Raise(this); }
        public bool CanRemoveLevel() { return canRemove; }
        /// <summary>
        /// Called through the POCO convention when the virtual property of the same name changes,
        /// turning each selection change into the matching interface event.
        /// </summary>
        protected void OnSelectedQueryChanged() { selectedQueryChanged.Raise(this); }
        protected void OnSelectedGroupChanged() { activeGroupingLevelChanged.Raise(this); }
        protected void OnSelectedColumnsChanged() { activeAvailableColumnsChanged.Raise(this); }
    }
}
