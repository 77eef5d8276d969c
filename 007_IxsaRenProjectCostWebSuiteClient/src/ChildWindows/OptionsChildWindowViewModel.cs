/*
 * Loads the signed-in user's email address, default options and save-and-new flags into bindable
 * properties. It validates edits and writes them back when the user confirms. The constructor
 * builds the choice lists, creates the commands and fills the company list before copying stored
 * values into backing fields, so loading raises change notifications without marking the dialog as
 * changed. Every editable setter calls Changed, which is the only way OkCommand can become
 * executable. OK copies each value into App.Data.LoginUser.UserDefaults, saves asynchronously and
 * closes through the supplied callback. Password changes are separate: each password setter reruns
 * CheckPassword, which keeps the validation errors and canChangePassword current, and
 * ChangePasswordCommand sends an encrypted request through ProjectCostServiceClient.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    using TimeExpense = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

    /// <summary>
    /// View model for the options window, built on the Observable base, whose OnPropertyChanged,
    /// AddError, RemoveError and HasErrors members it uses for binding and validation.
    /// </summary>
    public class OptionsChildWindowViewModel : Observable
    {
        /// <summary>
        /// Closes the window. It receives true after a successful save and false on cancel. It may
        /// be null, and both call sites check for that before invoking it.
        /// </summary>
        private readonly Action<bool> closeWindowActionField;
        /// <summary>
        /// Dirty flag read by OkCommandCanExecute. The only code that sets it is Changed, and it
        /// only ever becomes true, so once any option is edited OK stays eligible even if the user
        /// later picks the original value again.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Backing field for IsBusy. It is raised around the asynchronous change-password call and
        /// the save call.
        /// </summary>
        private bool isBusyField;
        /// <summary>
        /// Result of the most recent CheckPassword run. ChangePasswordCommandCanExecute returns it
        /// as is, so the command state only changes when CheckPassword runs.
        /// </summary>
        private bool canChangePassword;
        
        /// <summary>
        /// The three password buffers hold what the user typed, because the public password getters
        /// never return it. They start empty rather than null so CheckPassword can read Length and
        /// call Equals on them without null checks.
        /// </summary>
        private string currentPasswordField = string.Empty;
        private string newPasswordField = string.Empty;
        private string confirmPasswordField = string.Empty;
        /// <summary>
        /// Loaded from App.Data.LoginUser in GetUserDefaults and copied back to it in
        /// OkCommandExecute.
        /// </summary>
        private string emailAddressField = string.Empty;

        #region Default Options

        /// <summary>
        /// Current selections for the default-option pickers. Each holds an element of the matching
        /// Items collection, or null when GetUserDefaults finds no element whose value equals the
        /// stored default.
        /// </summary>
        private CompanyListItem defaultCompanyField;
        private DisplayableEnumItem<DefaultDisplayBy> defaultDisplayByField;
        private DisplayableEnumItem<StartOfWeek> defaultStartOfWeekField;
        private bool defaultSubmitShowBillingDescriptionField;
        private DisplayableEnumItem<WebSuiteModule> defaultWebSuiteModuleField;
        private DisplayableEnumItem<DefaultApproveBy> defaultApproveByField;
        private DisplayableEnumItem<DefaultIncludeApprovalType> defaultIncludeApprovalTypeField;
        private DisplayableEnumItem<DefaultIncludeRejectionType> defaultIncludeRejectionTypeField;
        private DisplayableEnumItem<DefaultIncludeTransactionType> defaultIncludeTransactionTypeField;
        private DisplayableEnumItem<DefaultView> defaultApprovalViewField;
        private DisplayableEnumItem<HierarchyType> defaultViewHierarchyByField;
        private DisplayableEnumItem<DefaultViewRejectionBy> defaultViewRejectionByField;
        private bool displayOriginatingField;
        private bool displayVendorInvoiceNumberField;
        private DisplayableEnumItem<TimeExpense.DefaultView> defaultTimeExpenseViewField;

        #endregion

        #region Save And New Options

        /// <summary>
        /// Save-and-new flags. GetSaveAndNewOptions loads them from TimeExpenseDefaults, or sets
        /// them all to false when the Enterprise Suite module is not registered for the current
        /// company.
        /// </summary>
        private bool saveAndNewBillingDescriptionField;
        private bool saveAndNewCreditCardField;
        private bool saveAndNewCurrencyField;
        private bool saveAndNewPayCodeField;
        private bool saveAndNewProjectField;
        private bool saveAndNewPurchaseTaxField;
        private bool saveAndNewSubCostCategoryField;
        private bool saveAndNewTaskField;
        private bool saveAndNewTransactionDescriptionField;
        private bool saveAndNewUserDefinedCurrency1Field;
        private bool saveAndNewUserDefinedCurrency2Field;
        private bool saveAndNewUserDefinedDate1Field;
        private bool saveAndNewUserDefinedDate2Field;
        private bool saveAndNewUserDefinedString1Field;
        private bool saveAndNewUserDefinedString2Field;

        #endregion

        #region Password Requirements
        //---------------------------------------------------------------------

        int passwordMinimumLength = App.Data.SystemSettings.PasswordRequirements.MinimumLength;

        /// <summary>
        /// The password requirement values are copied from system settings by field initializers
        /// when each view model is created. CheckPassword compares against these copies, not
        /// against the live settings.
        /// </summary>
        int passwordMinimumNumeric = App.Data.SystemSettings.PasswordRequirements.MinimumNumeric;

        int passwordMinimumPunctuation = App.Data.SystemSettings.PasswordRequirements.MinimumPunctuation;

        /// <summary>
        /// When this is false, CheckPassword treats both case flags as met from the first character
        /// onward, so mixed case never blocks the change.
        /// </summary>
        bool passwordRequireMixedCase = App.Data.SystemSettings.PasswordRequirements.RequireMixedCase;

        //---------------------------------------------------------------------
        #endregion


        public OptionsChildWindowViewModel(Action<bool> closeWindowAction)
        {
            // Stored first, because both CancelCommandExecute and the save callback in
            // OkCommandExecute invoke it.
            closeWindowActionField = closeWindowAction;

            #region Initialize ObservableCollections
            //---------------------------------------------------------------------

            DefaultCompanyItems = new ObservableCollection<CompanyListItem>();
            // The pickers are created before GetUserDefaults runs, because it selects each default
            // by searching these collections with FirstOrDefault.
            DefaultDisplayByItems = new DisplayableEnumCollection<DefaultDisplayBy>();
            DefaultApprovalViewItems = new DisplayableEnumCollection<DefaultView>();
            DefaultApproveByItems = new DisplayableEnumCollection<DefaultApproveBy>();
            DefaultIncludeApprovalTypeItems = new DisplayableEnumCollection<DefaultIncludeApprovalType>();
            DefaultIncludeRejectionTypeItems = new DisplayableEnumCollection<DefaultIncludeRejectionType>();
            DefaultIncludeTransactionTypeItems = new DisplayableEnumCollection<DefaultIncludeTransactionType>();
            DefaultViewHierarchyByItems = new DisplayableEnumCollection<HierarchyType>();
            DefaultViewRejectionByItems = new DisplayableEnumCollection<DefaultViewRejectionBy>();
            DefaultWebSuiteModuleItems = new DisplayableEnumCollection<WebSuiteModule>();
            DefaultStartOfWeekItems = new DisplayableEnumCollection<StartOfWeek>();
            DefaultTimeExpenseViewItems = new DisplayableEnumCollection<TimeExpense.DefaultView>();

            // Enable switches a single entry of a picker on or off for this user. The invoice
            // approval view follows ApprovalInvoiceAllowed of the current login-user company.
            DefaultApprovalViewItems.Enable(DefaultView.Invoice, ApprovalInvoiceAllowed);
            
            // Expense and Statements share one condition: expenses are not disabled system-wide
            // and are allowed for the current user. Time follows the system switch, Submit follows
            // the company's submissions setting, and Rejections follows the company's project
            // security setting.
            DefaultTimeExpenseViewItems.Enable(TimeExpense.DefaultView.Expense,
                !App.Data.SystemSettings.DisableExpense && App.Data.CurrentUser.ExpenseAllowed);
            DefaultTimeExpenseViewItems.Enable(TimeExpense.DefaultView.Time, !App.Data.SystemSettings.DisableTime);
            DefaultTimeExpenseViewItems.Enable(TimeExpense.DefaultView.Submit, App.Data.CurrentCompany.SubmissionsEnabled);
            DefaultTimeExpenseViewItems.Enable(TimeExpense.DefaultView.Rejections, App.Data.CurrentCompany.ProjectSecurityEnabled);
            DefaultTimeExpenseViewItems.Enable(TimeExpense.DefaultView.Statements,
                !App.Data.SystemSettings.DisableExpense && App.Data.CurrentUser.ExpenseAllowed);

            //---------------------------------------------------------------------
            #endregion

            #region Initialize Commands
            //---------------------------------------------------------------------

            CancelCommand = new DelegateCommand(CancelCommandExecute);
            // The commands have to exist before any setter or loader runs, since Changed and
            // CheckPassword call OnCanExecuteChanged on them.
            ChangePasswordCommand = new DelegateCommand(ChangePasswordCommandExecute, ChangePasswordCommandCanExecute);
            OkCommand = new DelegateCommand(OkCommandExecute, OkCommandCanExecute);
            
            //---------------------------------------------------------------------
            #endregion

            UpdateDefaultCompanyItems();
            // Order matters here. UpdateDefaultCompanyItems fills the list that GetUserDefaults
            // searches for the stored company, and in the reverse order DefaultCompany would stay
            // null. Both loaders write backing fields directly and never call Changed, so OK
            // starts disabled.
            GetUserDefaults();
            GetSaveAndNewOptions();
        }

        #region Public Properties
        //---------------------------------------------------------------------

        #region About

        public string Copyright
        {
            get { return "Copyright © Northwind Labs, Inc. 1992-2018"; }
        }

        public string ProductName
        {
            get { return string.Format("{0} {1}", "Project Cost", "Web Suite"); }
        }

        public string ReleaseDate
        {
            get { return "2018-04-11"; }
        }

        public string UserName
        {
            get { return App.Data.LoginUser.UserName; }
        }

        public string Version
        {
            get { return "18.1.2"; }
        }

        #endregion

        #region Change Password

        /// <summary>
        /// Effectively write-only: the getter returns an empty string instead of the stored text,
        /// so the binding never reads a password back. Each set stores the value and reruns
        /// CheckPassword, which recomputes the errors and the command state from all three buffers.
        /// </summary>
        public string CurrentPassword
        {
            get { return string.Empty; }
            set
            {
                currentPasswordField = value;
                CheckPassword();
            }
        }

        /// <summary>
        /// Changing the new password also re-evaluates the confirmation, because CheckPassword
        /// compares confirmPasswordField against the current new value on every run.
        /// </summary>
        public string NewPassword
        {
            get { return string.Empty; }
            set
            {
                newPasswordField = value;
                CheckPassword();
            }
        }

        /// <summary>
        /// A confirmation that is not empty and differs from the new password gets a
        /// ConfirmPassword error. An empty confirmation gets no error but still keeps the command
        /// disabled.
        /// </summary>
        public string ConfirmPassword
        {
            get { return string.Empty; }
            set
            {
                confirmPasswordField = value;
                CheckPassword();
            }
        }

        #endregion

        public bool ApprovalAllowed
        {
            // Read live from CurrentLoginUserCompany on each get. This class raises no change
            // notification for it.
            get { return App.Data.CurrentLoginUserCompany.ApprovalAllowed; }
        }

        public bool ApprovalInvoiceAllowed
        {
            get { return App.Data.CurrentLoginUserCompany.ApprovalInvoiceAllowed; }
        }

        public DelegateCommand CancelCommand { get; private set; }

        public DelegateCommand ChangePasswordCommand { get; private set; }

        /// <summary>
        /// The selection setters share one pattern. A value equal to the current one, compared with
        /// !=, is ignored. Otherwise the value is stored, the binding is notified and Changed is
        /// called so OK can enable. The equality check keeps a re-selection of the same item from
        /// marking the dialog as changed.
        /// </summary>
        public DisplayableEnumItem<DefaultView> DefaultApprovalView
        {
            get { return defaultApprovalViewField; }
            set
            {
                if (value != DefaultApprovalView)
                {
                    defaultApprovalViewField = value;
                    OnPropertyChanged("DefaultApprovalView");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultView> DefaultApprovalViewItems { get; private set; }

        public DisplayableEnumItem<DefaultApproveBy> DefaultApproveBy
        {
            get { return defaultApproveByField; }
            set
            {
                if (value != DefaultApproveBy)
                {
                    defaultApproveByField = value;
                    OnPropertyChanged("DefaultApproveBy");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultApproveBy> DefaultApproveByItems { get; private set; }

        /// <summary>
        /// Holds an element of DefaultCompanyItems. OK saves its CompanyId, so choosing the first,
        /// placeholder entry saves that entry's id.
        /// </summary>
        public CompanyListItem DefaultCompany
        {
            get { return defaultCompanyField; }
            set
            {
                if (value != DefaultCompany)
                {
                    defaultCompanyField = value;
                    OnPropertyChanged("DefaultCompany");
                    Changed();
                }
            }
        }

        public ObservableCollection<CompanyListItem> DefaultCompanyItems { get; private set; }

        public DisplayableEnumItem<DefaultDisplayBy> DefaultDisplayBy
        {
            get { return defaultDisplayByField; }
            set
            {
                if (value != DefaultDisplayBy)
                {
                    defaultDisplayByField = value;
                    OnPropertyChanged("DefaultDisplayBy");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultDisplayBy> DefaultDisplayByItems { get; private set; }

        public DisplayableEnumItem<DefaultIncludeApprovalType> DefaultIncludeApprovalType
        {
            get { return defaultIncludeApprovalTypeField; }
            set
            {
                if (value != DefaultIncludeApprovalType)
                {
                    defaultIncludeApprovalTypeField = value;
                    OnPropertyChanged("DefaultIncludeApprovalType");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultIncludeApprovalType> DefaultIncludeApprovalTypeItems { get; private set; }

        public DisplayableEnumItem<DefaultIncludeRejectionType> DefaultIncludeRejectionType
        {
            get { return defaultIncludeRejectionTypeField; }
            set
            {
                if (value != DefaultIncludeRejectionType)
                {
                    defaultIncludeRejectionTypeField = value;
                    OnPropertyChanged("DefaultIncludeRejectionType");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultIncludeRejectionType> DefaultIncludeRejectionTypeItems { get; private set; }

        public DisplayableEnumItem<DefaultIncludeTransactionType> DefaultIncludeTransactionType
        {
            get { return defaultIncludeTransactionTypeField; }
            set
            {
                if (value != DefaultIncludeTransactionType)
                {
                    defaultIncludeTransactionTypeField = value;
                    OnPropertyChanged("DefaultIncludeTransactionType");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultIncludeTransactionType> DefaultIncludeTransactionTypeItems { get; private set; }

        public DisplayableEnumItem<StartOfWeek> DefaultStartOfWeek
        {
            get { return defaultStartOfWeekField; }
            set
            {
                if (value != DefaultStartOfWeek)
                {
                    defaultStartOfWeekField = value;
                    OnPropertyChanged("DefaultStartOfWeek");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<StartOfWeek> DefaultStartOfWeekItems { get; private set; }

        public bool DefaultSubmitShowBillingDescription
        {
            get { return defaultSubmitShowBillingDescriptionField; }
            set
            {
                if(value != DefaultSubmitShowBillingDescription)
                {
                    defaultSubmitShowBillingDescriptionField = value;
                    OnPropertyChanged("DefaultSubmitShowBillingDescription");
                    Changed();
                }
            }
        }

        public DisplayableEnumItem<TimeExpense.DefaultView> DefaultTimeExpenseView
        {
            get { return defaultTimeExpenseViewField; }
            set
            {
                if (value != DefaultTimeExpenseView)
                {
                    defaultTimeExpenseViewField = value;
                    OnPropertyChanged("DefaultTimeExpenseView");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<TimeExpense.DefaultView> DefaultTimeExpenseViewItems { get; private set; }

        public DisplayableEnumItem<HierarchyType> DefaultViewHierarchyBy
        {
            get { return defaultViewHierarchyByField; }
            set
            {
                if (value != DefaultViewHierarchyBy)
                {
                    defaultViewHierarchyByField = value;
                    OnPropertyChanged("DefaultViewHierarchyBy");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<HierarchyType> DefaultViewHierarchyByItems { get; private set; }

        public DisplayableEnumItem<DefaultViewRejectionBy> DefaultViewRejectionBy
        {
            get { return defaultViewRejectionByField; }
            set
            {
                if (value != DefaultViewRejectionBy)
                {
                    defaultViewRejectionByField = value;
                    OnPropertyChanged("DefaultViewRejectionBy");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<DefaultViewRejectionBy> DefaultViewRejectionByItems { get; private set; }

        public DisplayableEnumItem<WebSuiteModule> DefaultWebSuiteModule
        {
            get { return defaultWebSuiteModuleField; }
            set
            {
                if (value != DefaultWebSuiteModule)
                {
                    defaultWebSuiteModuleField = value;
                    OnPropertyChanged("DefaultWebSuiteModule");
                    Changed();
                }
            }
        }

        public DisplayableEnumCollection<WebSuiteModule> DefaultWebSuiteModuleItems { get; private set; }

        public bool DisplayOriginating
        {
            get { return displayOriginatingField; }
            set
            {
                if(value != DisplayOriginating)
                {
                    displayOriginatingField = value;
                    OnPropertyChanged("DisplayOriginating");
                    Changed();
                }
            }
        }

        public bool DisplayVendorInvoiceNumber
        {
            get { return displayVendorInvoiceNumberField; }
            set
            {
                if (value != DisplayVendorInvoiceNumber)
                {
                    displayVendorInvoiceNumberField = value;
                    OnPropertyChanged("DisplayVendorInvoiceNumber");
                    Changed();
                }
            }
        }

        /// <summary>
        /// Validation runs only when the value differs from the current one. Blank or whitespace
        /// input removes the error, so the address is optional. Any other text must match the
        /// pattern or it gets InvalidEmailAddress. Changed runs in both cases. OkCommandCanExecute
        /// separately requires that HasErrors be false.
        /// </summary>
        public string EmailAddress
        {
            get { return emailAddressField; }
            set
            {
                if (value != EmailAddress)
                {
                    emailAddressField = value;

                    OnPropertyChanged("EmailAddress", true);

                    Regex emailRegex = new Regex(@"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,4})+$");

                    if (string.IsNullOrWhiteSpace(value) || emailRegex.IsMatch(value))
                    {
                        RemoveError("EmailAddress", DataErrorMessages.InvalidEmailAddress);
                    }
                    else
                    {
                        AddError("EmailAddress", DataErrorMessages.InvalidEmailAddress);
                    }
                    
                    Changed();
                }
            }
        }

        public bool EnterpriseSuiteRegistered
        {
            get { return App.Data.CurrentCompany.RegisteredModules.EnterpriseSuite; }
        }

        /// <summary>
        /// Set to true just before each asynchronous call and back to false as the first step of
        /// its callback, whatever the outcome.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusyField; }
            set
            {
                if(value != IsBusy)
                {
                    isBusyField = value;
                    OnPropertyChanged("IsBusy", true);
                }
            }
        }

        public DelegateCommand OkCommand { get; private set; }

        public bool SaveAndNewBillingDescription
        {
            get { return saveAndNewBillingDescriptionField; }
            set
            {
                if (value != SaveAndNewBillingDescription)
                {
                    saveAndNewBillingDescriptionField = value;
                    OnPropertyChanged("SaveAndNewBillingDescription");
                    Changed();
                }
            }
        }

        public bool SaveAndNewCreditCard
        {
            get { return saveAndNewCreditCardField; }
            set
            {
                if (value != SaveAndNewCreditCard)
                {
                    saveAndNewCreditCardField = value;
                    OnPropertyChanged("SaveAndNewCreditCard");
                    Changed();
                }
            }
        }

        public bool SaveAndNewCurrency
        {
            get { return saveAndNewCurrencyField; }
            set
            {
                if (value != SaveAndNewCurrency)
                {
                    saveAndNewCurrencyField = value;
                    OnPropertyChanged("SaveAndNewCurrency");
                    Changed();
                }
            }
        }

        public bool SaveAndNewPayCode
        {
            get { return saveAndNewPayCodeField; }
            set
            {
                if (value != SaveAndNewPayCode)
                {
                    saveAndNewPayCodeField = value;
                    OnPropertyChanged("SaveAndNewPayCode");
                    Changed();
                }
            }
        }

        /// <summary>
        /// Clearing the project flag also clears the task flag. Together with the SaveAndNewTask
        /// setter, this keeps the rule that task is only kept when project is kept.
        /// </summary>
        public bool SaveAndNewProject
        {
            get { return saveAndNewProjectField; }
            set
            {
                if (value != SaveAndNewProject)
                {
                    saveAndNewProjectField = value;
                    OnPropertyChanged("SaveAndNewProject");
                    Changed();

                    if (!value)
                        SaveAndNewTask = false;
                }
            }
        }

        public bool SaveAndNewPurchaseTax
        {
            get { return saveAndNewPurchaseTaxField; }
            set
            {
                if (value != SaveAndNewPurchaseTax)
                {
                    saveAndNewPurchaseTaxField = value;
                    OnPropertyChanged("SaveAndNewPurchaseTax");
                    Changed();
                }
            }
        }

        public bool SaveAndNewSubCostCategory
        {
            get { return saveAndNewSubCostCategoryField; }
            set
            {
                if (value != SaveAndNewSubCostCategory)
                {
                    saveAndNewSubCostCategoryField = value;
                    OnPropertyChanged("SaveAndNewSubCostCategory");
                    Changed();
                }
            }
        }

        /// <summary>
        /// Setting the task flag forces the project flag on. This does not loop: the project setter
        /// only touches the task flag when it is cleared. For example, setting task while project
        /// is off sets task true and then project true, and the project setter's !value branch does
        /// not run.
        /// </summary>
        public bool SaveAndNewTask
        {
            get { return saveAndNewTaskField; }
            set
            {
                if (value != SaveAndNewTask)
                {
                    saveAndNewTaskField = value;
                    OnPropertyChanged("SaveAndNewTask");
                    Changed();

                    if (value)
                        SaveAndNewProject = true;
                }
            }
        }

        public bool SaveAndNewTransactionDescription
        {
            get { return saveAndNewTransactionDescriptionField; }
            set
            {
                if (value != SaveAndNewTransactionDescription)
                {
                    saveAndNewTransactionDescriptionField = value;
                    OnPropertyChanged("SaveAndNewTransactionDescription");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedCurrency1
        {
            get { return saveAndNewUserDefinedCurrency1Field; }
            set
            {
                if (value != SaveAndNewUserDefinedCurrency1)
                {
                    saveAndNewUserDefinedCurrency1Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedCurrency1");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedCurrency2
        {
            get { return saveAndNewUserDefinedCurrency2Field; }
            set
            {
                if (value != SaveAndNewUserDefinedCurrency2)
                {
                    saveAndNewUserDefinedCurrency2Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedCurrency2");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedDate1
        {
            get { return saveAndNewUserDefinedDate1Field; }
            set
            {
                if (value != SaveAndNewUserDefinedDate1)
                {
                    saveAndNewUserDefinedDate1Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedDate1");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedDate2
        {
            get { return saveAndNewUserDefinedDate2Field; }
            set
            {
                if (value != SaveAndNewUserDefinedDate2)
                {
                    saveAndNewUserDefinedDate2Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedDate2");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedString1
        {
            get { return saveAndNewUserDefinedString1Field; }
            set
            {
                if (value != SaveAndNewUserDefinedString1)
                {
                    saveAndNewUserDefinedString1Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedString1");
                    Changed();
                }
            }
        }

        public bool SaveAndNewUserDefinedString2
        {
            get { return saveAndNewUserDefinedString2Field; }
            set
            {
                if (value != SaveAndNewUserDefinedString2)
                {
                    saveAndNewUserDefinedString2Field = value;
                    OnPropertyChanged("SaveAndNewUserDefinedString2");
                    Changed();
                }
            }
        }

        public bool SubmissionsEnabled
        {
            get { return App.Data.CurrentCompany.SubmissionsEnabled; }
        }

        /// <summary>
        /// A user-defined field is enabled only when the current company gives it a non-blank
        /// label. Otherwise the matching Label property falls back to a generic name.
        /// </summary>
        public bool UserDefinedCurrency1Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedCurrency1Label); }
        }

        /// <summary>
        /// Goes through the Enabled property, so a whitespace-only company label yields the generic
        /// text, the same as a missing one.
        /// </summary>
        public string UserDefinedCurrency1Label
        {
            get { return UserDefinedCurrency1Enabled ? App.Data.CurrentCompany.UserDefinedCurrency1Label : "User Defined Currency 1"; }
        }

        public bool UserDefinedCurrency2Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedCurrency2Label); }
        }

        public string UserDefinedCurrency2Label
        {
            get { return UserDefinedCurrency2Enabled ? App.Data.CurrentCompany.UserDefinedCurrency2Label : "User Defined Currency 2"; }
        }

        public bool UserDefinedDate1Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedDate1Label); }
        }

        public string UserDefinedDate1Label
        {
            get { return UserDefinedDate1Enabled ? App.Data.CurrentCompany.UserDefinedDate1Label : "User Defined Date 1"; }
        }

        public bool UserDefinedDate2Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedDate2Label); }
        }

        public string UserDefinedDate2Label
        {
            get { return UserDefinedDate2Enabled ? App.Data.CurrentCompany.UserDefinedDate2Label : "User Defined Date 2"; }
        }

        public bool UserDefinedString1Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedString1Label); }
        }

        public string UserDefinedString1Label
        {
            get { return UserDefinedString1Enabled ? App.Data.CurrentCompany.UserDefinedString1Label : "User Defined String 1"; }
        }

        public bool UserDefinedString2Enabled
        {
            get { return !string.IsNullOrWhiteSpace(App.Data.CurrentCompany.UserDefinedString2Label); }
        }

        public string UserDefinedString2Label
        {
            get { return UserDefinedString2Enabled ? App.Data.CurrentCompany.UserDefinedString2Label : "User Defined String 2"; }
        }

        //---------------------------------------------------------------------
        #endregion

        #region Private Methods
        //---------------------------------------------------------------------

        private void CancelCommandExecute()
        {
            // Guards on CanExecute before acting. Closing with false tells the owner that nothing
            // was saved.
            if (CancelCommand.CanExecute())
            {
                if (closeWindowActionField != null)
                    closeWindowActionField(false);
            }
        }

        /// <summary>
        /// Every editable setter ends here. It marks the dialog as dirty and raises OkCommand's
        /// can-execute notification, so a bound button queries OkCommandCanExecute again.
        /// </summary>
        private void Changed()
        {
            changed = true;

            OkCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Returns the cached verdict and does no validation itself, so CheckPassword must run
        /// after any change to a password buffer.
        /// </summary>
        private bool ChangePasswordCommandCanExecute()
        {
            return canChangePassword;
        }

        private void ChangePasswordCommandExecute()
        {
            if (ChangePasswordCommand.CanExecute())
            {
                // The request carries the encrypted session context plus the old and new
                // passwords. The whole request is then encrypted with App.Data.PublicKey before it
                // is sent.
                ChangePasswordRequest reqeust = new ChangePasswordRequest
                {
                    Context = App.Data.GetEncryptedSessionContext(),
                    NewPassword = newPasswordField,
                    OldPassword = currentPasswordField
                };

                // Passed with the call so the callback can use IsCurrentContext to tell whether
                // the session that sent the request is still current.
                AsyncUserState userState = new AsyncUserState();
                // A new client is created per request. The completion handler closes it and drops
                // the reference.
                ProjectCostServiceClient client = new ProjectCostServiceClient();

                // Attached before ChangePasswordAsync is called, so the completion is handled no
                // matter how fast the reply arrives.
                client.ChangePasswordCompleted += (s, e) =>
                {
                    // IsBusy is cleared and the client is closed before any check, so both happen
                    // even when the handler returns early.
                    IsBusy = false;

                    client.CloseAsync(e.UserState);
                    client = null;

                    // Returns without further feedback when the user has logged out, the session
                    // context has changed since the request, or CheckErrors returns false for the
                    // result.
                    if (!App.LoggedIn || !userState.IsCurrentContext() || !ProjectCostServiceClient.CheckErrors(e)) return;

                    if (e.Result.Success)
                    {
                        // The session keeps the new password so later requests use it.
                        App.Data.SessionContext.LoginPassword = newPasswordField;

                        // Clearing the buffers and rerunning CheckPassword takes its empty-input
                        // path, which sets canChangePassword to false. The three notifications
                        // then make the bound boxes re-read their getters, which return empty
                        // text.
                        currentPasswordField = string.Empty;
                        newPasswordField = string.Empty;
                        confirmPasswordField = string.Empty;

                        CheckPassword();

                        OnPropertyChanged("CurrentPassword");
                        OnPropertyChanged("NewPassword");
                        OnPropertyChanged("ConfirmPassword");

                        MessageWindow.Show("Password change successful");
                    }
                    else
                    {
                        // On a reply that is not successful, the buffers are kept, so the user can
                        // correct the input and try again.
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                };

                // Set only after the handler is attached and just before the call, and the handler
                // resets it.
                IsBusy = true;
                client.ChangePasswordAsync(Encryption.Encrypt(reqeust, App.Data.PublicKey), userState);
            }
        }

        /// <summary>
        /// Recomputes every password error and canChangePassword from the three buffers, so it can
        /// be called after any single field changes. The length and same-as-current checks report
        /// on their own. The numeric, punctuation and mixed-case checks are chained so that only
        /// the first failing one shows. The final blank check then keeps the command disabled until
        /// all three fields are filled.
        /// </summary>
        private void CheckPassword()
        {
            bool isValid = true;

            if (newPasswordField.Length > 0)
            {
                int numberOfNumeric = 0;

                int numberOfPunctuation = 0;

                bool isEitherCaseUpper = false;
                bool isEitherCaseLower = false;

                // The loop stops early once every requirement is met. A requirement of zero is
                // counted as met by every character. For example, with numeric 2, punctuation 1
                // and mixed case required, Ab1!2 gives upper at A, lower at b, numeric 1 at 1,
                // punctuation 1 at !, and numeric 2 at 2, after which the length ends the loop.
                for (int i = 0; i < newPasswordField.Length && (numberOfNumeric < passwordMinimumNumeric || numberOfPunctuation < passwordMinimumPunctuation || !isEitherCaseUpper || !isEitherCaseLower); i++)
                {
                    numberOfNumeric += passwordMinimumNumeric == 0 || char.IsDigit(newPasswordField, i) ? 1 : 0;
                    
                    numberOfPunctuation += passwordMinimumPunctuation == 0 || char.IsPunctuation(newPasswordField, i) ? 1 : 0;

                    isEitherCaseUpper = isEitherCaseUpper || !passwordRequireMixedCase || char.IsUpper(newPasswordField, i);
                    isEitherCaseLower = isEitherCaseLower || !passwordRequireMixedCase || char.IsLower(newPasswordField, i);
                }

                // The length and same-as-current checks each add or remove their own error, so
                // both can show at once. Either failure also suppresses the chained checks below.
                if (newPasswordField.Length < passwordMinimumLength)
                {
                    AddError("NewPassword", DataErrorMessages.PasswordMinimumLength);
                    isValid = false;
                }
                else
                    RemoveError("NewPassword", DataErrorMessages.PasswordMinimumLength);

                // Ordinal comparison, so a new password that differs from the current one only in
                // letter case counts as different.
                if (newPasswordField.Equals(currentPasswordField, StringComparison.Ordinal))
                {
                    AddError("NewPassword", DataErrorMessages.PasswordSameAsCurrent);
                    isValid = false;
                }
                else
                    RemoveError("NewPassword", DataErrorMessages.PasswordSameAsCurrent);

                // The numeric, punctuation and mixed-case checks only add an error when every
                // earlier check passed. Otherwise their errors are removed, so at most one of them
                // shows. For example, with a minimum length of 8, a numeric minimum of 1 and no
                // punctuation minimum, Abcdefg shows only the length error, and Abcdefgh then
                // shows the numeric error.
                if (isValid && numberOfNumeric < passwordMinimumNumeric)
                {
                    AddError("NewPassword", DataErrorMessages.PasswordMinimumNumeric);
                    isValid = false;
                }
                else
                    RemoveError("NewPassword", DataErrorMessages.PasswordMinimumNumeric);

                if (isValid && numberOfPunctuation < passwordMinimumPunctuation)
                {
                    AddError("NewPassword", DataErrorMessages.PasswordMinimumPunctuation);
                    isValid = false;
                }
                else
                    RemoveError("NewPassword", DataErrorMessages.PasswordMinimumPunctuation);

                // Skipped entirely when mixed case is not required, though the loop has already
                // set both flags in that case.
                if (isValid && passwordRequireMixedCase && (!isEitherCaseUpper || !isEitherCaseLower))
                {
                    AddError("NewPassword", DataErrorMessages.PasswordRequireMixedCase);
                    isValid = false;
                }
                else
                    RemoveError("NewPassword", DataErrorMessages.PasswordRequireMixedCase);
            }
            else
            {
                // An empty new password calls RemoveError with a null message instead of a
                // specific one, and marks the input invalid so the command stays disabled.
                RemoveError("NewPassword", null);
                isValid = false;
            }

            // Runs whatever the state of the new password. A confirmation only fails to match when
            // something has been typed into it.
            if (confirmPasswordField.Length > 0 && !confirmPasswordField.Equals(newPasswordField, StringComparison.Ordinal))
            {
                AddError("ConfirmPassword", DataErrorMessages.PasswordDoNotMatch);
                isValid = false;
            }
            else
                RemoveError("ConfirmPassword", DataErrorMessages.PasswordDoNotMatch);

            // All three fields must contain more than whitespace. A blank current password blocks
            // the change even though no error is shown for it.
            if (string.IsNullOrWhiteSpace(currentPasswordField) || string.IsNullOrWhiteSpace(newPasswordField) || string.IsNullOrWhiteSpace(confirmPasswordField))
                isValid = false;
            
            // Stored before the notification so that ChangePasswordCommandCanExecute reads the new
            // verdict when the command is queried again.
            canChangePassword = isValid;
            ChangePasswordCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Loads the save-and-new flags into backing fields and then notifies every one of them.
        /// Because the setters are bypassed, the project and task coupling is not applied and
        /// Changed is not called.
        /// </summary>
        private void GetSaveAndNewOptions()
        {
            // The flags only come from the stored defaults when the current company has the
            // Enterprise Suite module registered. Otherwise all of them start false, and OK will
            // save false for any flag the user does not turn on.
            if (EnterpriseSuiteRegistered)
            {
                saveAndNewBillingDescriptionField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewBillingDescription;
                saveAndNewCreditCardField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewCreditCard;
                saveAndNewCurrencyField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewCurrency;
                saveAndNewPayCodeField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewPayCode;
                saveAndNewProjectField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewProject;
                saveAndNewPurchaseTaxField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewPurchaseTax;
                saveAndNewSubCostCategoryField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewSubCostCategory;
                saveAndNewTaskField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewTask;
                saveAndNewTransactionDescriptionField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewTransactionDescription;
                saveAndNewUserDefinedCurrency1Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency1;
                saveAndNewUserDefinedCurrency2Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency2;
                saveAndNewUserDefinedDate1Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate1;
                saveAndNewUserDefinedDate2Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate2;
                saveAndNewUserDefinedString1Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString1;
                saveAndNewUserDefinedString2Field = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString2;
            }
            else
            {
                saveAndNewBillingDescriptionField = false;
                saveAndNewCreditCardField = false;
                saveAndNewCurrencyField = false;
                saveAndNewPayCodeField = false;
                saveAndNewProjectField = false;
                saveAndNewPurchaseTaxField = false;
                saveAndNewSubCostCategoryField = false;
                saveAndNewTaskField = false;
                saveAndNewTransactionDescriptionField = false;
                saveAndNewUserDefinedCurrency1Field = false;
                saveAndNewUserDefinedCurrency2Field = false;
                saveAndNewUserDefinedDate1Field = false;
                saveAndNewUserDefinedDate2Field = false;
                saveAndNewUserDefinedString1Field = false;
                saveAndNewUserDefinedString2Field = false;
            }

            OnPropertyChanged("SaveAndNewBillingDescription");
            OnPropertyChanged("SaveAndNewCreditCard");
            OnPropertyChanged("SaveAndNewCurrency");
            OnPropertyChanged("SaveAndNewPayCode");
            OnPropertyChanged("SaveAndNewProject");
            OnPropertyChanged("SaveAndNewPurchaseTax");
            OnPropertyChanged("SaveAndNewSubCostCategory");
            OnPropertyChanged("SaveAndNewTask");
            OnPropertyChanged("SaveAndNewTransactionDescription");
            OnPropertyChanged("SaveAndNewUserDefinedCurrency1");
            OnPropertyChanged("SaveAndNewUserDefinedCurrency2");
            OnPropertyChanged("SaveAndNewUserDefinedDate1");
            OnPropertyChanged("SaveAndNewUserDefinedDate2");
            OnPropertyChanged("SaveAndNewUserDefinedString1");
            OnPropertyChanged("SaveAndNewUserDefinedString2");
        }

        /// <summary>
        /// Copies the stored defaults into the selection fields by matching each stored value
        /// against its picker's items, then notifies the bindings. Because fields are written
        /// directly, this neither marks the dialog as changed nor runs the email validation.
        /// </summary>
        private void GetUserDefaults()
        {
            // FirstOrDefault leaves the field null when no item matches the stored value, and the
            // binding then shows no selection.
            defaultCompanyField = DefaultCompanyItems.FirstOrDefault(dc => dc.CompanyId.Equals(App.Data.LoginUser.UserDefaults.DefaultCompany));

            defaultDisplayByField = DefaultDisplayByItems.FirstOrDefault(db => db.Value.Equals(App.Data.LoginUser.UserDefaults.DefaultDisplayBy));

            defaultWebSuiteModuleField = DefaultWebSuiteModuleItems.FirstOrDefault(m => m.Value.Equals(App.Data.LoginUser.UserDefaults.DefaultWebSuiteModule));

            defaultApprovalViewField = DefaultApprovalViewItems.FirstOrDefault(dv => dv.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultView));

            defaultApproveByField = DefaultApproveByItems.FirstOrDefault(a => a.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultApproveBy));

            defaultIncludeApprovalTypeField = DefaultIncludeApprovalTypeItems.FirstOrDefault(a => a.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeApprovalType));

            defaultIncludeRejectionTypeField = DefaultIncludeRejectionTypeItems.FirstOrDefault(r => r.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeRejectionType));

            defaultIncludeTransactionTypeField = DefaultIncludeTransactionTypeItems.FirstOrDefault(i => i.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeTransactionType));

            defaultViewHierarchyByField = DefaultViewHierarchyByItems.FirstOrDefault(s => s.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultViewHierarchyBy));

            defaultViewRejectionByField = DefaultViewRejectionByItems.FirstOrDefault(v => v.Value.Equals(App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultViewRejectionBy));

            displayOriginatingField = App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayOriginating;

            displayVendorInvoiceNumberField = App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber;

            defaultStartOfWeekField = DefaultStartOfWeekItems.FirstOrDefault(dsow => dsow.Value.Equals(App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultStartOfWeek));

            defaultSubmitShowBillingDescriptionField = App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription;

            defaultTimeExpenseViewField = DefaultTimeExpenseViewItems.FirstOrDefault(dv => dv.Value.Equals(App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultView));

            // Written to the field directly, so a stored address is not checked against the email
            // pattern until the user edits it.
            emailAddressField = App.Data.LoginUser.EmailAddress;

            OnPropertyChanged("DefaultCompany");
            OnPropertyChanged("DefaultDisplayBy");
            OnPropertyChanged("DefaultWebSuiteModule");
            OnPropertyChanged("DefaultApproveBy");
            OnPropertyChanged("DefaultIncludeRejectionType");
            OnPropertyChanged("DefaultIncludeTransactionType");
            OnPropertyChanged("DefaultApprovalView");
            OnPropertyChanged("DefaultViewHierarchyBy");
            OnPropertyChanged("DefaultViewRejectionBy");
            OnPropertyChanged("DefaultStartOfWeek");
            OnPropertyChanged("DefaultTimeExpenseView");
            OnPropertyChanged("EmailAddress");
        }

        /// <summary>
        /// OK needs at least one edit since loading and no outstanding errors.
        /// </summary>
        private bool OkCommandCanExecute()
        {
            return changed && !HasErrors;
        }

        private void OkCommandExecute()
        {
            if (OkCommand.CanExecute())
            {
                // The email address goes onto LoginUser before the defaults are saved.
                App.Data.LoginUser.EmailAddress = EmailAddress;

                #region Set UserDefault
                //-------------------------------------------------------------
                
                UserDefaults userDefaults = App.Data.LoginUser.UserDefaults;

                // Both flags are computed before the defaults are overwritten below, because
                // afterwards each comparison would always find the values equal and the modules
                // would never be notified.
                bool startOfWeekChanged = !DefaultStartOfWeek.Value.Equals(userDefaults.TimeExpenseDefaults.DefaultStartOfWeek);
                bool approvalDisplayOptionsChanged = !DisplayOriginating.Equals(userDefaults.ApprovalDefaults.DisplayOriginating) ||
                                                     !DisplayVendorInvoiceNumber.Equals(userDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber);

                // Every option is written back, including those the user did not touch, so the
                // saved defaults mirror the dialog exactly.
                userDefaults.DefaultCompany = DefaultCompany.CompanyId;
                userDefaults.DefaultDisplayBy = DefaultDisplayBy.Value;
                userDefaults.DefaultWebSuiteModule = DefaultWebSuiteModule.Value;
                
                userDefaults.ApprovalDefaults.DefaultApproveBy = DefaultApproveBy.Value;
                userDefaults.ApprovalDefaults.DefaultIncludeApprovalType = DefaultIncludeApprovalType.Value;
                userDefaults.ApprovalDefaults.DefaultIncludeRejectionType = DefaultIncludeRejectionType.Value;
                userDefaults.ApprovalDefaults.DefaultIncludeTransactionType = DefaultIncludeTransactionType.Value;
                userDefaults.ApprovalDefaults.DefaultView = DefaultApprovalView.Value;
                userDefaults.ApprovalDefaults.DefaultViewHierarchyBy = DefaultViewHierarchyBy.Value;
                userDefaults.ApprovalDefaults.DefaultViewRejectionBy = DefaultViewRejectionBy.Value;
                userDefaults.ApprovalDefaults.DisplayOriginating = DisplayOriginating;
                userDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber = DisplayVendorInvoiceNumber;

                userDefaults.TimeExpenseDefaults.DefaultStartOfWeek = DefaultStartOfWeek.Value;
                userDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription = DefaultSubmitShowBillingDescription;
                userDefaults.TimeExpenseDefaults.DefaultView = DefaultTimeExpenseView.Value;
                userDefaults.TimeExpenseDefaults.SaveAndNewBillingDescription = SaveAndNewBillingDescription;
                userDefaults.TimeExpenseDefaults.SaveAndNewCreditCard = SaveAndNewCreditCard;
                userDefaults.TimeExpenseDefaults.SaveAndNewCurrency = SaveAndNewCurrency;
                userDefaults.TimeExpenseDefaults.SaveAndNewPayCode = SaveAndNewPayCode;
                userDefaults.TimeExpenseDefaults.SaveAndNewProject = SaveAndNewProject;
                userDefaults.TimeExpenseDefaults.SaveAndNewPurchaseTax = SaveAndNewPurchaseTax;
                userDefaults.TimeExpenseDefaults.SaveAndNewSubCostCategory = SaveAndNewSubCostCategory;
                userDefaults.TimeExpenseDefaults.SaveAndNewTask = SaveAndNewTask;
                userDefaults.TimeExpenseDefaults.SaveAndNewTransactionDescription = SaveAndNewTransactionDescription;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency1 = SaveAndNewUserDefinedCurrency1;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency2 = SaveAndNewUserDefinedCurrency2;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate1 = SaveAndNewUserDefinedDate1;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate2 = SaveAndNewUserDefinedDate2;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString1 = SaveAndNewUserDefinedString1;
                userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString2 = SaveAndNewUserDefinedString2;

                //-------------------------------------------------------------
                #endregion

                Action<bool> saveAction = (success) =>
                {
                    // IsBusy is cleared whatever the result. On failure the window stays open with
                    // the edits in place.
                    IsBusy = false;

                    if (success)
                    {
                        // Only the modules whose settings actually changed are told, and only
                        // after a successful save, before the window is closed with true.
                        if (startOfWeekChanged)
                            App.Current.TimeExpenseWebSuiteModule.OnStartOfWeekChanged(this, EventArgs.Empty);

                        if (approvalDisplayOptionsChanged)
                            App.Current.ApprovalWebSuiteModule.OnApprovalDisplayOptionsChanged(this);
                        
                        if (closeWindowActionField != null)
                            closeWindowActionField(true);
                    }
                };

                // Busy is set just before the save starts, and the callback clears it.
                IsBusy = true;
                App.Data.SaveUserDefaults(saveAction);
            }
        }

        /// <summary>
        /// Rebuilds the company picker from the user's companies. Clearing first keeps repeated
        /// calls from duplicating entries.
        /// </summary>
        private void UpdateDefaultCompanyItems()
        {
            DefaultCompanyItems.Clear();

            // The first entry is a fixed Last Logged Into item. A stored default equal to its id
            // selects it in GetUserDefaults.
            DefaultCompanyItems.Add(new CompanyListItem(string.Empty, "Last Logged Into", true)
            {
                IsEnabled = true
            });

            // One enabled entry for each company the login user belongs to, carrying the company's
            // id, name and ApprovalAllowed flag.
            foreach (LoginUserCompany item in App.Data.LoginUser.UserCompanies)
            {
                CompanyListItem ci = new CompanyListItem(item.CompanyId, item.CompanyName, item.ApprovalAllowed)
                {
                    IsEnabled = true
                };
                DefaultCompanyItems.Add(ci);
            }

            OnPropertyChanged("DefaultCompanyItems");
        }

        //---------------------------------------------------------------------
        #endregion

        #region DataErrorMessages
        //---------------------------------------------------------------------

        static class DataErrorMessages
        {
            /// <summary>
            /// Validation message texts. Each AddError call in this class has a matching
            /// RemoveError call with the same message member, so the two must keep using the same
            /// member.
            /// </summary>
            public const string
                InvalidEmailAddress = "Invalid Email Address";
            
            public const string PasswordDoNotMatch = "Passwords do not match",
                PasswordRequireMixedCase = "Requires both upper and lower case characters",
                PasswordSameAsCurrent = "New password is the same as the current password";
            
            /// <summary>
            /// These messages are formatted once, when the nested class is first initialized, from
            /// the password requirement settings at that moment. The instance fields above are read
            /// again for each view model.
            /// </summary>
            public static readonly string
                PasswordMinimumLength = string.Format("Minimum password length is {0}", App.Data.SystemSettings.PasswordRequirements.MinimumLength),
                PasswordMinimumNumeric = string.Format("Minimum numeric characters is {0}", App.Data.SystemSettings.PasswordRequirements.MinimumNumeric),
                PasswordMinimumPunctuation = string.Format("Minimum punctuation characters is {0}", App.Data.SystemSettings.PasswordRequirements.MinimumPunctuation);
        }

        //---------------------------------------------------------------------
        #endregion
    }
}
