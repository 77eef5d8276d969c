/*
 * Holds the state of the time and expense report form and opens reports in a new browser window.
 * The dates start at the current user's period and are checked so the end is not before the start.
 * ProjectId is validated asynchronously through App.Data.GetProject, whose callback records or
 * clears an error and refreshes RunReportCommand. Running the report asks the service to prepare
 * it, then opens a relative UserReport.aspx URL built from the form and a hashed session string. A
 * project lookup fills ProjectId and raises MoveFocus for the view. Constructor subscriptions are
 * dropped when the main view is disposed.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Windows;
using System.Windows.Browser;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class ReportsViewModel : Observable
    {
        private DateTime reportEndDateField;

        private DateTime reportStartDateField;

        /// <summary>
        /// One field backs both radio options: AllProjects is its negation.
        /// </summary>
        private bool singleProjectField;

        #region Constructor

        public ReportsViewModel()
        {
            App.Data.CompanyChanged += Data_CompanyChanged;
            App.Current.ViewDisposed += App_ViewDisposed;

            // Assigned to the fields directly, so no change notification or date check runs at
            // construction.
            reportStartDateField = App.Data.CurrentUser.CurrentPeriodBegin;
            reportEndDateField = App.Data.CurrentUser.CurrentPeriodEnd;

            LookupProjectCommand = new DelegateCommand(() => { LookupProjectCommandExecute(); });
            // Each command has a CanExecute predicate, and the setters below call
            // OnCanExecuteChanged whenever an input that predicate reads changes.
            RunReportCommand = new DelegateCommand(RunReportCommandExecute, RunReportCommandCanExecute);
            ReportingServicesReportsCommand = new DelegateCommand(ReportingServicesReportsCommandExecute, ReportingServicesReportsCommandCanExecute);
        }



        #endregion


        #region Events

        public event EventHandler<MoveFocusEventArgs> MoveFocus;

        #endregion

        public bool AllProjects
        {
            get { return !singleProjectField; }
            // Only true has an effect; assigning false is ignored, and switching to one project
            // goes through SingleProject.
            set
            {
                if (value)
                {
                    singleProjectField = false;
                    OnPropertyChanged("AllProjects");
                    OnPropertyChanged("SingleProject");

                    // clear the error for ProjectId
                    RemoveError("ProjectId", DataErrorMessages.InvalidProjectId);

                    RunReportCommand.OnCanExecuteChanged();
                }
            }
        }


        private bool includeExpenseField = true;

        public bool IncludeExpense
        {
            get { return includeExpenseField; }
            set
            {
                // validator: at least one must be true
                if (value != includeExpenseField)
                {
                    includeExpenseField = value;
                    OnPropertyChanged("IncludeExpense");
                    RunReportCommand.OnCanExecuteChanged();
                }
            }
        }


        private bool includeTimeField = true;

        public bool IncludeTime
        {
            get { return includeTimeField; }
            set
            {
                // validator: at least one must be true
                if (value != includeTimeField)
                {
                    includeTimeField = value;
                    OnPropertyChanged("IncludeTime");
                    RunReportCommand.OnCanExecuteChanged();
                }
            }
        }


        public DelegateCommand LookupProjectCommand { get; private set; }


        private string projectDescriptionField = string.Empty;

        /// <summary>
        /// Read-only; the description is written to its field by the GetProject and lookup
        /// callbacks.
        /// </summary>
        public string ProjectDescription
        {
            // description is set by lookup method
            get { return projectDescriptionField; }
        }


        private string projectIdField = string.Empty;

        public string ProjectId
        {
            get { return projectIdField; }
            set
            {
                // A changed id clears the description at once. A blank id clears the error and
                // refreshes the command; any other value starts GetProject, whose callback later
                // sets the error, description and command state.
                if (value != ProjectId)
                {
                    projectIdField = value;
                    projectDescriptionField = string.Empty;

                    if (string.IsNullOrWhiteSpace(value))
                    {
                        RemoveError("ProjectId", DataErrorMessages.InvalidProjectId);
                        RunReportCommand.OnCanExecuteChanged();
                    }
                    else
                    {
                        GetProject(value);
                    }

                    OnPropertyChanged("ProjectId", true);
                    OnPropertyChanged("ProjectDescription");
                }
            }
        }

        public DateTime ReportEndDate
        {
            get { return reportEndDateField; }
            set
            {
                // Both date setters call CheckReportDates. For example, start on the 10th and end
                // on the 5th records an error on ReportEndDate, and moving the start to the 1st
                // removes it.
                if (value != reportEndDateField)
                {
                    reportEndDateField = value;
                    OnPropertyChanged("ReportEndDate");
                    CheckReportDates();
                }
            }
        }

        public DelegateCommand ReportingServicesReportsCommand { get; private set; }

        public bool ReportingServicesReportsEnabled
        {
            // The report manager button is enabled exactly when the current company has a report
            // manager URL.
            get { return App.Data.CurrentCompany.SrsReportManagerUrl != null; }
        }

        public DateTime ReportStartDate
        {
            get { return reportStartDateField; }
            set
            {
                if (value != reportStartDateField)
                {
                    reportStartDateField = value;
                    OnPropertyChanged("ReportStartDate");
                    CheckReportDates();
                }
            }
        }

        public DelegateCommand RunReportCommand { get; private set; }

        public bool SingleProject
        {
            get { return singleProjectField; }
            set
            {
                // Only true has an effect. AllProjects removed any project id error, so an id
                // already typed is checked again.
                if (value)
                {
                    singleProjectField = true;
                    OnPropertyChanged("AllProjects");
                    OnPropertyChanged("SingleProject");

                    // revalidate ProjectId when a single project is selected
                    if (!string.IsNullOrWhiteSpace(ProjectId))
                    {
                        GetProject(ProjectId);
                    }
                }
            }
        }

        #region Methods

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // do the cleanup that the constructor set up
            if (e.View == View.Main)
            {
                App.Data.CompanyChanged -= Data_CompanyChanged;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        /// <summary>
        /// The error is recorded only against ReportEndDate, whichever date changed.
        /// </summary>
        private void CheckReportDates()
        {
            // validate that the report dates are not inverted
            if (reportEndDateField < reportStartDateField)
            {
                AddError("ReportEndDate", DataErrorMessages.EndDateEarlierThanStartDate);
            }
            else
            {
                RemoveError("ReportEndDate", DataErrorMessages.EndDateEarlierThanStartDate);
            }

            RunReportCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Goes through the ProjectId setter, which clears the description and the error and
        /// refreshes the command.
        /// </summary>
        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            // clear on company change
            ProjectId = string.Empty;
        }

        /// <summary>
        /// The callback writes the fields rather than the ProjectId setter, so it does not start
        /// another lookup. The id returned by the service replaces the one that was typed.
        /// </summary>
        private void GetProject(string projectId)
        {
            // is it a valid project?
            // SUCCESS CALLBACK
            Action<Project> successCallback = (project) =>
            {
                if (project != null)
                {
                    projectIdField = project.ProjectId;
                    projectDescriptionField = project.ProjectDescription;

                    RemoveError("ProjectId", DataErrorMessages.InvalidProjectId);
                }
                else
                {
                    // A null project means the id was not found or not allowed; the error keeps
                    // RunReportCommand disabled through HasErrors.
                    AddError("ProjectId", DataErrorMessages.InvalidProjectId);
                }

                OnPropertyChanged("ProjectId", true);
                OnPropertyChanged("ProjectDescription", true);

                RunReportCommand.OnCanExecuteChanged();
            };

            App.Data.GetProject(projectId, successCallback);
        }

        private void LookupProjectCommandExecute()
        {
            // SUCCESS CALLBACK
            Action<Project> successCallback = (project) =>
            {
                if (project != null)
                {
                    ProjectId = project.ProjectId;
                    projectDescriptionField = project.ProjectDescription;

                    // nextControl is false, so the view is asked to focus the project id box
                    // itself.
                    OnMoveFocus("ProjectId");
                    OnPropertyChanged("ProjectId");
                    OnPropertyChanged("ProjectDescription");
                }
            };

            // No transaction type is passed, and the current ProjectId is handed to the lookup.
            Lookup.Project(TransactionType.None, ProjectId, successCallback);
        }

        /// <summary>
        /// With no subscribers nothing is raised.
        /// </summary>
        private void OnMoveFocus(string propertyName, bool nextControl = false)
        {
            if (MoveFocus != null)
            {
                MoveFocus(this, new MoveFocusEventArgs(propertyName, nextControl));
            }
        }

        #region Commands

        #region ReportingServicesReports

        private bool ReportingServicesReportsCommandCanExecute()
        {
            return ReportingServicesReportsEnabled;
        }

        /// <summary>
        /// A null window from Navigate gets a warning, and an exception gets an error message; in
        /// both cases the report page is not shown.
        /// </summary>
        private void ReportingServicesReportsCommandExecute()
        {
            if (ReportingServicesReportsCommand.CanExecute())
            {
                try
                {
                    HtmlWindow htmlWindow = HtmlPage.Window.Navigate(
                        App.Data.CurrentCompany.SrsReportManagerUrl, "_blank");
                    if (htmlWindow != null)
                    {
                        htmlWindow.Invoke("focus");
                    }
                    else
                    {
                        // Window did not open - pop-up blocker
                        MessageWindow.Show("Report did not open. This may be the result of a Pop-Up blocker. Selecting \"Allow Once\" or other Pop-Up blocker actions may result in this application being logged out.", "Warning", Images.Warning);
                    }
                }
                catch
                {
                    // Window did not open - pop-up blocker
                    MessageWindow.Show("Report did not open! This may be the result of a Pop-Up blocker.", "Error", Images.Alert);
                }
            }
        }

        #endregion

        #region RunReport

        /// <summary>
        /// At least one of the Include options (Time or Expense)
        /// is required to enable this command.
        /// </summary>
        private bool RunReportCommandCanExecute()
        {
            return !HasErrors && (IncludeExpense || IncludeTime); // includes validation and both can't be false
        }

        private void RunReportCommandExecute()
        {
            // Guards direct calls in the same way as the bound button.
            if (!RunReportCommand.CanExecute()) return;

            // create session
            Request request = new Request { Context = App.Data.GetEncryptedSessionContext() };
            // PrepareReportAsync and CloseAsync are only started; the report URL below is built
            // and opened without waiting for either to complete.
            ProjectCostServiceClient proxy = new ProjectCostServiceClient();
            proxy.PrepareReportAsync(request);
            proxy.CloseAsync();
            proxy = null;

            // Stays empty in all-projects mode. In single-project mode the id is trimmed and
            // URL-encoded, e.g. " A1 " becomes "&ProjectID=A1".
            string projectId = string.Empty;

            if (SingleProject && !string.IsNullOrWhiteSpace(ProjectId))
            {
                projectId = string.Format("&ProjectID={0}", HttpUtility.UrlEncode(ProjectId.Trim()));
            }

            // Each of the four session context values is right-aligned in a 255-character field.
            // Values up to that length give a 1020-character string, which goes through
            // GetHexHashCode and is sent as Context.
            string sessionHash = (string.Format("{0,255}{1,255}{2,255}{3,255}",
                App.Data.SessionContext.CompanyId,
                App.Data.SessionContext.LoginPassword,
                App.Data.SessionContext.LoginUserId,
                App.Data.SessionContext.UserId)).GetHexHashCode();

            // Dates use yyyy-MM-dd, the include flags use ToYesNoString, and ReportDateTime is the
            // local time in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss).
            string opcFin384ReportAspx = string.Concat(
                "UserReport.aspx",
                string.Format("?StartDate={0:yyyy-MM-dd}", ReportStartDate),
                string.Format("&EndDate={0:yyyy-MM-dd}", ReportEndDate),
                string.Format("&IncludeTime={0}", IncludeTime.ToYesNoString()),
                string.Format("&IncludeExpense={0}", IncludeExpense.ToYesNoString()),
                string.Format("{0}", projectId),
                string.Format("&ReportDateTime={0:s}", DateTime.Now.ToUnspecifiedKind()),
                string.Format("&Context={0}", sessionHash)
            );

            try
            {
                // The relative URI is resolved by the browser against the hosting page and opened
                // in a new window.
                HtmlWindow htmlWindow = HtmlPage.Window.Navigate(
                    new Uri(opcFin384ReportAspx, UriKind.Relative), "_blank");
                if (htmlWindow != null)
                {
                    htmlWindow.Invoke("focus");
                }
                else
                {
                    // Window did not open - pop-up blocker
                    MessageWindow.Show("Report did not open. This may be the result of a Pop-Up blocker. Selecting \"Allow Once\" or other Pop-Up blocker actions may result in this application being logged out.", "Warning", Images.Warning);
                }
            }
            catch
            {
                // Window did not open - pop-up blocker
                MessageWindow.Show("Report did not open! This may be the result of a Pop-Up blocker.", "Error", Images.Alert);
            }
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// The same constant is passed to AddError and RemoveError for a property, so a removal
        /// matches the error that was added.
        /// </summary>
        private static class DataErrorMessages
        {
            public const string EndDateEarlierThanStartDate = "End date cannot be earlier than the start date";

            public const string InvalidProjectId = "Project ID not found or not allowed";
        }
    }
}
