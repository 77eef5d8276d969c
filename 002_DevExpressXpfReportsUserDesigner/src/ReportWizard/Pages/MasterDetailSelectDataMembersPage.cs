/*
 * View model for the master-detail wizard page where the user checks the queries and fields to
 * include. The presenter passes in the query and field models and whether only one data member may
 * be chosen. Check changes from the view are reported back through a single Changed event.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Presenters.Native;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Mvvm.Native;
using System;


namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailSelectDataMembersPage : WizardPageBase, IMasterDetailSelectDataMembersPageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_MasterDetailConfigurePage.GetString(); }
        }
        public virtual IEnumerable<MasterDetailQueryModel> AvailableQueries { get; protected set; }
        public virtual ObservableCollection<MasterDetailFieldModel> AvailableFields { get; protected set; }
        event EventHandler changed;
        event EventHandler IMasterDetailSelectDataMembersPageView.Changed { add { changed += value; } remove { changed -= value; } }
        bool singleDataMember;
        void IMasterDetailSelectDataMembersPageView.Initialize(IEnumerable<MasterDetailQueryModel> queriesModel, ObservableCollection<MasterDetailFieldModel> fieldsModel, bool singleDataMemberOnly) {
            AvailableQueries = queriesModel;
            AvailableFields = fieldsModel;
            singleDataMember = singleDataMemberOnly;
        }
        /// <summary>
        /// In single-member mode, every other query is unchecked first and a Changed event is
        /// raised for each, then one for the query that changed. For queries A, B and C with B
        /// changed, events go A, C, then B.
        /// </summary>
        public void OnQueryChanged(MasterDetailQueryModel queryModel) {
            if(singleDataMember) AvailableQueries.Except(queryModel.Yield()).ForEach(x => {
                x.CheckState = false;
                if(changed != null) changed(this, new FieldEventArgs(x));
            });
            if(changed != null) changed(this, new FieldEventArgs(queryModel));
        }
        /// <summary>
        /// The parameter is ignored, and the event carries no field, unlike the per-query events.
        /// </summary>
        public void OnFieldChanged(object parameter) {
            if(changed != null) changed(this, EventArgs.Empty);
        }
        /// <summary>
        /// Runs the supplied action at once on the calling thread.
        /// </summary>
        public void DoAddFieldsAction(Action action, MasterDetailFieldModel rootAddedField) {
            action();
        }
        public void DoRemoveFieldsAction(Action action) {
            action();
        }
    }
}
