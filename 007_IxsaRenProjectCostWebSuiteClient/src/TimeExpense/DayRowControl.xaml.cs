/*
 * Displays one day row of a time and expense grid: project, task, cost category, a description and
 * a time or expense amount, plus images for starting a new transaction. Values arrive through
 * dependency properties, and each change callback copies the value into a named text block or
 * reruns one of the Update methods, which read the properties together with App.Data settings and
 * the current user. Clicks and double-clicks become OpenTransaction requests passed to the bound
 * OpenTransactionCommand, which does the actual opening. The create images and all tooltips are
 * recomputed only when a property that feeds them changes, so the order in which a binder sets
 * values matters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class DayRowControl : UserControl
    {
        /// <summary>
        /// Gives the row a white background and runs the create-image visibility check once, then
        /// wires mouse handlers only when not in design mode. Outside design mode, later Update
        /// calls also read App.Data.
        /// </summary>
        public DayRowControl()
        {
            InitializeComponent();

            LayoutRoot.Background = new SolidColorBrush(Colors.White);
            // At this point every bool property still holds its default of false, so both create
            // images end up collapsed until a property change reruns this check.
            UpdateCreateNewTransaction();

            // Without these subscriptions, clicks on the images and text blocks do nothing, and
            // double-clicks on the row do nothing.
            if (!App.IsInDesignMode)
            {
                expenseImage.MouseLeftButtonUp += ExpenseImage_MouseLeftButtonUp;
                expenseTextBlock.MouseLeftButtonUp += ExpenseTextBlock_MouseLeftButtonUp;
                timeImage.MouseLeftButtonUp += TimeImage_MouseLeftButtonUp;
                timeTextBlock.MouseLeftButtonUp += TimeTextBlock_MouseLeftButtonUp;

                // Subscribed on the control itself, so a double-click anywhere in the row reaches
                // the handler and ClickCount can be checked there.
                MouseLeftButtonDown += DayRowControl_MouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Setting RowNumber runs its change callback, which picks the striped background; a row
        /// number of 0 is equal to the default, so no callback runs and the white set by the
        /// parameterless constructor stays.
        /// </summary>
        public DayRowControl(int rowNumber) : this()
        {
            this.RowNumber = rowNumber;
        }

        #region Properties

        /// <summary>
        /// One of three cost category flags; labor or subcontract enables the time image, depending
        /// on the current user's time cost category, and purchase enables the expense image.
        /// </summary>
        public static readonly DependencyProperty AllowLaborCostCategoryProperty = DependencyProperty.Register("AllowLaborCostCategory", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnAllowLaborCostCategoryChanged));
        public bool AllowLaborCostCategory
        {
            get { return (bool)GetValue(AllowLaborCostCategoryProperty); }
            set { SetValue(AllowLaborCostCategoryProperty, value); }
        }

        /// <summary>
        /// Change callbacks run only when the value actually differs, so setting false on a new
        /// control leaves the images as the constructor left them.
        /// </summary>
        private static void OnAllowLaborCostCategoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        /// <summary>
        /// Master switch for both create images: when false, UpdateCreateNewTransaction collapses
        /// both images whatever the other flags say.
        /// </summary>
        public static readonly DependencyProperty AllowNewTransactionProperty = DependencyProperty.Register("AllowNewTransaction", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnAllowNewTransactionChanged));
        public bool AllowNewTransaction
        {
            get { return (bool)GetValue(AllowNewTransactionProperty); }
            set { SetValue(AllowNewTransactionProperty, value); }
        }

        private static void OnAllowNewTransactionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        public static readonly DependencyProperty AllowPurchaseCostCategoryProperty = DependencyProperty.Register("AllowPurchaseCostCategory", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnAllowPurchaseCostCategoryChanged));
        public bool AllowPurchaseCostCategory
        {
            get { return (bool)GetValue(AllowPurchaseCostCategoryProperty); }
            set { SetValue(AllowPurchaseCostCategoryProperty, value); }
        }

        private static void OnAllowPurchaseCostCategoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        public static readonly DependencyProperty AllowSubcontractCostCategoryProperty = DependencyProperty.Register("AllowSubcontractCostCategory", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnAllowSubcontractCostCategoryChanged));
        public bool AllowSubcontractCostCategory
        {
            get { return (bool)GetValue(AllowSubcontractCostCategoryProperty); }
            set { SetValue(AllowSubcontractCostCategoryProperty, value); }
        }

        private static void OnAllowSubcontractCostCategoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        /// <summary>
        /// The string shown in the cost category column; it is display text only and is not used to
        /// decide which images appear.
        /// </summary>
        public static readonly DependencyProperty CostCategoryProperty = DependencyProperty.Register("CostCategory", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnCostCategoryChanged));
        public string CostCategory
        {
            get { return (string)GetValue(CostCategoryProperty); }
            set { SetValue(CostCategoryProperty, value); }
        }

        /// <summary>
        /// Copies the new text into the text block and reruns the create-image check.
        /// </summary>
        private static void OnCostCategoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null)
            {
                dayRowControl.costCategoryTextBlock.Text = (string)e.NewValue;
                dayRowControl.UpdateCreateNewTransaction();
            }
        }

        /// <summary>
        /// Chooses whether create tooltips name the project and task by description or by id.
        /// </summary>
        public static readonly DependencyProperty DisplayByProperty = DependencyProperty.Register("DisplayBy", typeof(DisplayBy), typeof(DayRowControl), new PropertyMetadata(OnDisplayByChanged));
        public DisplayBy DisplayBy
        {
            get { return (DisplayBy)GetValue(DisplayByProperty); }
            set { SetValue(DisplayByProperty, value); }
        }

        /// <summary>
        /// Passes the new value directly instead of reading the property again.
        /// </summary>
        private static void OnDisplayByChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransactionToolTip((DisplayBy)e.NewValue);
        }

        /// <summary>
        /// Amount shown in the expense column, but only when TransactionType is Expense; a nonzero
        /// amount is also what lets a double-click open the expense.
        /// </summary>
        public static readonly DependencyProperty ExpenseProperty = DependencyProperty.Register("Expense", typeof(decimal), typeof(DayRowControl), new PropertyMetadata(OnExpenseChanged));
        [System.ComponentModel.TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Expense
        {
            get { return (decimal)GetValue(ExpenseProperty); }
            set { SetValue(ExpenseProperty, value); }
        }

        private static void OnExpenseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateExpenseDisplay();
        }

        /// <summary>
        /// When true, the expense create image is collapsed even if everything else allows it;
        /// TimePeriodIsClosed does the same for the time image.
        /// </summary>
        public static readonly DependencyProperty ExpensePeriodIsClosedProperty = DependencyProperty.Register("ExpensePeriodIsClosed", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnExpensePeriodIsClosedChanged));
        public bool ExpensePeriodIsClosed
        {
            get { return (bool)GetValue(ExpensePeriodIsClosedProperty); }
            set { SetValue(ExpensePeriodIsClosedProperty, value); }
        }

        private static void OnExpensePeriodIsClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        /// <summary>
        /// Highlights the row as recent in UpdateTransactionState, unless the transaction is
        /// rejected, which takes precedence.
        /// </summary>
        public static readonly DependencyProperty IsRecentTransactionProperty = DependencyProperty.Register("IsRecentTransaction", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnIsRecentTransactionChanged));
        public bool IsRecentTransaction
        {
            get { return (bool)GetValue(IsRecentTransactionProperty); }
            set
            {
                SetValue(IsRecentTransactionProperty, value);
            }
        }

        private static void OnIsRecentTransactionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateTransactionState();
        }

        /// <summary>
        /// Receives every create and open request from this row. Each request is sent only when the
        /// command is set and its CanExecute returns true.
        /// </summary>
        public static readonly DependencyProperty OpenTransactionCommandProperty = DependencyProperty.Register("OpenTransactionCommand", typeof(DelegateCommand<OpenTransaction>), typeof(DayRowControl), new PropertyMetadata(OnOpenTransactionCommandChanged));
        public DelegateCommand<OpenTransaction> OpenTransactionCommand
        {
            get { return (DelegateCommand<OpenTransaction>)GetValue(OpenTransactionCommandProperty); }
            set
            {
                SetValue(OpenTransactionCommandProperty, value);
            }
        }

        /// <summary>
        /// Rebuilds the create tooltips using the app-wide DisplayBy setting, not this control's
        /// DisplayBy property, then reruns the create-image check.
        /// </summary>
        private static void OnOpenTransactionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null)
            {
                // Reads App.Data without a design mode check, unlike the other places that read
                // App.Data.
                dayRowControl.UpdateCreateNewTransactionToolTip(App.Data.DisplayBy);
                dayRowControl.UpdateCreateNewTransaction();
            }
        }

        public static readonly DependencyProperty ProjectDescriptionProperty = DependencyProperty.Register("ProjectDescription", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnProjectDescriptionChanged));
        public string ProjectDescription
        {
            get { return (string)GetValue(ProjectDescriptionProperty); }
            set { SetValue(ProjectDescriptionProperty, value); }
        }

        private static void OnProjectDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.projectDescriptionTextBlock.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty ProjectIdProperty = DependencyProperty.Register("ProjectId", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnProjectIdChanged));
        public string ProjectId
        {
            get { return (string)GetValue(ProjectIdProperty); }
            set { SetValue(ProjectIdProperty, value); }
        }

        private static void OnProjectIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.projectIdTextBlock.Text = (string)e.NewValue;
        }

        /// <summary>
        /// Even numbers get a white background and odd numbers get the alternate row brush, which
        /// gives striped rows; for example, row 3 uses AlternateBackgroundColor.
        /// </summary>
        public static readonly DependencyProperty RowNumberProperty = DependencyProperty.Register("RowNumber", typeof(int), typeof(DayRowControl), new PropertyMetadata(OnRowNumberChanged));
        public int RowNumber
        {
            get { return (int)GetValue(RowNumberProperty); }
            set { SetValue(RowNumberProperty, value); }
        }

        private static void OnRowNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            // A new brush is created for every white row, while odd rows share the single static
            // alternate brush.
            if (dayRowControl.RowNumber % 2 == 0) dayRowControl.LayoutRoot.Background = new SolidColorBrush(Colors.White);
            else dayRowControl.LayoutRoot.Background = AlternateBackgroundColor;
        }

        public static readonly DependencyProperty SubCostCategoryProperty = DependencyProperty.Register("SubCostCategory", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnSubCostCategoryChanged));
        public string SubCostCategory
        {
            get { return (string)GetValue(SubCostCategoryProperty); }
            set { SetValue(SubCostCategoryProperty, value); }
        }

        private static void OnSubCostCategoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.subCostCategoryTextBlock.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty TaskDescriptionProperty = DependencyProperty.Register("TaskDescription", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnTaskDescriptionChanged));
        public string TaskDescription
        {
            get { return (string)GetValue(TaskDescriptionProperty); }
            set { SetValue(TaskDescriptionProperty, value); }
        }

        private static void OnTaskDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.taskDescriptionTextBlock.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty TaskIdProperty = DependencyProperty.Register("TaskId", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnTaskIdChanged));
        public string TaskId
        {
            get { return (string)GetValue(TaskIdProperty); }
            set { SetValue(TaskIdProperty, value); }
        }

        private static void OnTaskIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.taskIdTextBlock.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty TaskNumberProperty = DependencyProperty.Register("TaskNumber", typeof(int), typeof(DayRowControl), new PropertyMetadata(OnTaskNumberChanged));
        public int TaskNumber
        {
            get { return (int)GetValue(TaskNumberProperty); }
            set { SetValue(TaskNumberProperty, value); }
        }

        private static void OnTaskNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Hours shown in the time column, only for rows whose TransactionType is Time; a nonzero
        /// value lets a double-click open the time transaction.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(decimal), typeof(DayRowControl), new PropertyMetadata(OnTimeChanged));
        [System.ComponentModel.TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Time
        {
            get { return (decimal)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateTimeDisplay();
        }

        public static readonly DependencyProperty TimePeriodIsClosedProperty = DependencyProperty.Register("TimePeriodIsClosed", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnTimePeriodIsClosedChanged));
        public bool TimePeriodIsClosed
        {
            get { return (bool)GetValue(TimePeriodIsClosedProperty); }
            set { SetValue(TimePeriodIsClosedProperty, value); }
        }

        private static void OnTimePeriodIsClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateCreateNewTransaction();
        }

        /// <summary>
        /// Only read when a new transaction is created from this row, where it becomes the date of
        /// the request; changing it updates nothing on screen.
        /// </summary>
        public static readonly DependencyProperty TransactionDateProperty = DependencyProperty.Register("TransactionDate", typeof(DateTime), typeof(DayRowControl), new PropertyMetadata(OnTransactionDateChanged));
        [System.ComponentModel.TypeConverter(typeof(TypeConverter<DateTime>))]
        public DateTime TransactionDate
        {
            get { return (DateTime)GetValue(TransactionDateProperty); }
            set { SetValue(TransactionDateProperty, value); }
        }

        private static void OnTransactionDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty TransactionDescriptionProperty = DependencyProperty.Register("TransactionDescription", typeof(string), typeof(DayRowControl), new PropertyMetadata(OnTransactionDescriptionChanged));
        public string TransactionDescription
        {
            get { return (string)GetValue(TransactionDescriptionProperty); }
            set { SetValue(TransactionDescriptionProperty, value); }
        }

        private static void OnTransactionDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.transactionDescriptionTextBlock.Text = (string)e.NewValue;
        }

        /// <summary>
        /// Gives the row the closed foreground brush unless the rejected or recent state takes
        /// precedence in UpdateTransactionState.
        /// </summary>
        public static readonly DependencyProperty TransactionIsClosedProperty = DependencyProperty.Register("TransactionIsClosed", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnTransactionIsClosedChanged));
        public bool TransactionIsClosed
        {
            get { return (bool)GetValue(TransactionIsClosedProperty); }
            set
            {
                SetValue(TransactionIsClosedProperty, value);
            }
        }

        private static void OnTransactionIsClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateTransactionState();
        }

        /// <summary>
        /// Selects the highest-priority row color and, with project security on, points the open
        /// tooltip at the exceptions view. It is also sent with every request to open an existing
        /// transaction.
        /// </summary>
        public static readonly DependencyProperty TransactionIsRejectedProperty = DependencyProperty.Register("TransactionIsRejected", typeof(bool), typeof(DayRowControl), new PropertyMetadata(OnTransactionIsRejectedChanged));
        public bool TransactionIsRejected
        {
            get { return (bool)GetValue(TransactionIsRejectedProperty); }
            set
            {
                SetValue(TransactionIsRejectedProperty, value);
            }
        }

        private static void OnTransactionIsRejectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null) dayRowControl.UpdateTransactionState();
        }

        public static readonly DependencyProperty TransactionNumberProperty = DependencyProperty.Register("TransactionNumber", typeof(int), typeof(DayRowControl), new PropertyMetadata(OnTransactionNumberChanged));
        public int TransactionNumber
        {
            get { return (int)GetValue(TransactionNumberProperty); }
            set { SetValue(TransactionNumberProperty, value); }
        }

        private static void OnTransactionNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Decides which column is live: the matching text block becomes a link showing the amount
        /// and gets the open tooltip, and double-clicks look only at that column's amount.
        /// </summary>
        public static readonly DependencyProperty TransactionTypeProperty = DependencyProperty.Register("TransactionType", typeof(TransactionType), typeof(DayRowControl), new PropertyMetadata(OnTransactionTypeChanged));
        public TransactionType TransactionType
        {
            get { return (TransactionType)GetValue(TransactionTypeProperty); }
            set
            {
                SetValue(TransactionTypeProperty, value);
            }
        }

        /// <summary>
        /// Both display methods are rerun because each acts only when the type matches its own
        /// column, so an amount set before the type is still rendered once the type arrives.
        /// </summary>
        private static void OnTransactionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dayRowControl = d as DayRowControl;
            if (dayRowControl != null)
            {
                dayRowControl.UpdateOpenTransactionToolTip();
                dayRowControl.UpdateExpenseDisplay();
                dayRowControl.UpdateTimeDisplay();
            }
        }

        #endregion

        /// <summary>
        /// A create request carries project, task and date but no transaction number, unlike the
        /// open requests below; the Day tab view is passed in both kinds.
        /// </summary>
        private void CreateNewExpenseTransaction()
        {
            var openTransaction = new OpenTransaction(TransactionType.Expense, this.ProjectId, this.TaskId, this.TransactionDate, TabView.Day);
            // If the command is missing or refuses the request, the click is silently ignored.
            if (OpenTransactionCommand != null && OpenTransactionCommand.CanExecute(openTransaction)) OpenTransactionCommand.Execute(openTransaction);
        }

        private void CreateNewTimeTransaction()
        {
            var openTransaction = new OpenTransaction(TransactionType.Time, this.ProjectId, this.TaskId, this.TransactionDate, TabView.Day);
            if (OpenTransactionCommand != null && OpenTransactionCommand.CanExecute(openTransaction)) OpenTransactionCommand.Execute(openTransaction);
        }

        /// <summary>
        /// Handles a double-click on the row body. It opens the existing transaction of the row's
        /// type, but only when the amount in that column is nonzero, so empty days ignore
        /// double-clicks.
        /// </summary>
        private void DayRowControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount reports 2 on the second press of a double-click; single presses fall
            // through and do nothing here.
            if (e.ClickCount == 2)
            {
                switch (TransactionType)
                {
                    case TransactionType.Expense:
                        // For example, an Expense row with Expense 0 does nothing on double-click,
                        // while Expense 12.50 opens the expense transaction.
                        if (Expense != 0) OpenExpenseTransaction();
                        break;

                    case TransactionType.Time:
                        if (Time != 0) OpenTimeTransaction();
                        break;
                }
            }
        }

        /// <summary>
        /// Clicking the expense image always asks for a new expense; whether the image can be
        /// clicked at all depends on its visibility, set by UpdateCreateNewTransaction.
        /// </summary>
        private void ExpenseImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CreateNewExpenseTransaction();
        }

        /// <summary>
        /// A single click on the expense text opens it without checking the amount or the row type;
        /// the text block only looks like a link once the type is Expense.
        /// </summary>
        private void ExpenseTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenExpenseTransaction();
        }

        /// <summary>
        /// Opening uses the transaction number and rejected flag instead of project and task, so
        /// TransactionNumber must be set before a click for the request to name the right
        /// transaction.
        /// </summary>
        private void OpenExpenseTransaction()
        {
            var openTransaction = new OpenTransaction(TransactionType.Expense, this.TransactionNumber, this.TransactionIsRejected, TabView.Day);
            if (OpenTransactionCommand != null && OpenTransactionCommand.CanExecute(openTransaction)) OpenTransactionCommand.Execute(openTransaction);
        }

        private void OpenTimeTransaction()
        {
            var openTransaction = new OpenTransaction(TransactionType.Time, this.TransactionNumber, this.TransactionIsRejected, TabView.Day);
            if (OpenTransactionCommand != null && OpenTransactionCommand.CanExecute(openTransaction)) OpenTransactionCommand.Execute(openTransaction);
        }

        private void TimeImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CreateNewTimeTransaction();
        }

        private void TimeTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenTimeTransaction();
        }

        /// <summary>
        /// Sets each create image to visible or collapsed. An image shows only when new
        /// transactions are allowed, its category permits it, its period is open and the system
        /// setting does not disable that kind.
        /// </summary>
        private void UpdateCreateNewTransaction()
        {
            var allowExpense = AllowPurchaseCostCategory;
            // In design mode time is allowed by either labor or subcontract; at run time this is
            // replaced by the user-specific rule below.
            var allowTime = AllowLaborCostCategory || AllowSubcontractCostCategory;
            if (!App.IsInDesignMode)
            {
                // Only the category matching the user's time cost category counts: a Labor user
                // with AllowLaborCostCategory false and AllowSubcontractCostCategory true gets no
                // time image.
                allowTime = (App.Data.CurrentUser.TimeCostCategory == IxsaRen.ProjectCost.WebSuite.DataContracts.CostCategory.Labor && AllowLaborCostCategory) ||
                    (App.Data.CurrentUser.TimeCostCategory == IxsaRen.ProjectCost.WebSuite.DataContracts.CostCategory.Subcontract && AllowSubcontractCostCategory);
                // The user's ExpenseAllowed setting can only turn the expense image off, never on,
                // since allowExpense already requires AllowPurchaseCostCategory.
                if (!App.Data.CurrentUser.ExpenseAllowed) allowExpense = false;
            }
            // Collapsed rather than hidden, so a missing image takes no space in the row layout.
            expenseImage.Visibility = AllowNewTransaction && allowExpense && !ExpensePeriodIsClosed && !App.Data.SystemSettings.DisableExpense ? Visibility.Visible : Visibility.Collapsed;
            timeImage.Visibility = AllowNewTransaction && allowTime && !TimePeriodIsClosed && !App.Data.SystemSettings.DisableTime ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the tooltip text for both create images from the current project and task values,
        /// so those values need to be set before DisplayBy or the command changes for the tooltip
        /// to show them.
        /// </summary>
        private void UpdateCreateNewTransactionToolTip(DisplayBy displayBy)
        {
            // Falls back to the id when the description is blank: in Description mode with
            // ProjectDescription set to spaces, the tooltip shows ProjectId.
            string projectDescriptionOrId = displayBy == DisplayBy.Description && !String.IsNullOrWhiteSpace(this.ProjectDescription) ? this.ProjectDescription : this.ProjectId;
            string taskDescriptionOrId = displayBy == DisplayBy.Description && !String.IsNullOrWhiteSpace(this.TaskDescription) ? this.TaskDescription : this.TaskId;

            // Placement is set again on every call; it places the tooltip above the image.
            ToolTipService.SetPlacement(this.expenseImage, System.Windows.Controls.Primitives.PlacementMode.Top);
            ToolTipService.SetPlacement(this.timeImage, System.Windows.Controls.Primitives.PlacementMode.Top);
            ToolTipService.SetToolTip(this.expenseImage, String.Format("Create a new expense transaction for {0}, {1}", projectDescriptionOrId, taskDescriptionOrId));
            ToolTipService.SetToolTip(this.timeImage, String.Format("Create a new time transaction for {0}, {1}", projectDescriptionOrId, taskDescriptionOrId));
        }

        /// <summary>
        /// Shows the expense amount as a hand-cursor link in the link brush; on rows of any other
        /// type the expense text block is left as it was.
        /// </summary>
        private void UpdateExpenseDisplay()
        {
            if (TransactionType == TransactionType.Expense)
            {
                this.expenseTextBlock.Cursor = Cursors.Hand;
                this.expenseTextBlock.Foreground = LinkColor;
                // Formatted through the shared decimal extension with two places and a dollar sign
                // argument.
                this.expenseTextBlock.Text = Expense.ToString(2, "$", false);
                this.UpdateOpenTransactionToolTip();
            }
        }

        /// <summary>
        /// Puts the open tooltip on the text block of the row's type only, so the other column
        /// never shows an open hint.
        /// </summary>
        private void UpdateOpenTransactionToolTip()
        {
            // In design mode App.Data is not read, and project security counts as off.
            bool isProjectSecurityEnabled = false;
            if (!App.IsInDesignMode)
            {
                isProjectSecurityEnabled = App.Data.CurrentCompany.ProjectSecurityEnabled;
            }

            // Both tooltips are cleared first so that after a type change the old column does not
            // keep its tooltip.
            ToolTipService.SetToolTip(this.expenseTextBlock, null);
            ToolTipService.SetToolTip(this.timeTextBlock, null);

            if (TransactionType == TransactionType.Expense)
            {
                // A rejected transaction with project security on shows the exceptions view text;
                // without project security it shows the normal open text.
                ToolTipService.SetToolTip(this.expenseTextBlock, TransactionIsRejected && isProjectSecurityEnabled ? "Open Exceptions View" : "Open expense transaction to view or edit");
            }
            else if (TransactionType == TransactionType.Time)
            {
                ToolTipService.SetToolTip(this.timeTextBlock, TransactionIsRejected && isProjectSecurityEnabled ? "Open Exceptions View" : "Open time transaction to view or edit");
            }
        }

        /// <summary>
        /// Mirrors UpdateExpenseDisplay for time rows; the hours use the two-place shared
        /// formatting without a currency symbol.
        /// </summary>
        private void UpdateTimeDisplay()
        {
            if (TransactionType == TransactionType.Time)
            {
                this.timeTextBlock.Cursor = Cursors.Hand;
                this.timeTextBlock.Foreground = LinkColor;
                this.timeTextBlock.Text = this.Time.ToString(2);
                this.UpdateOpenTransactionToolTip();
            }
        }

        /// <summary>
        /// Sets the row foreground by priority: rejected first, then recent, then closed, otherwise
        /// black. A rejected and recent row, for example, gets TransactionClosedForegroundColor.
        /// </summary>
        private void UpdateTransactionState()
        {
            // Only the rejected branch refreshes the open tooltip, because that tooltip text
            // depends on TransactionIsRejected.
            if (TransactionIsRejected)
            {
                this.Foreground = TransactionClosedForegroundColor;
                this.UpdateOpenTransactionToolTip();
            }
            else if (IsRecentTransaction) this.Foreground = RecentTransactionForegroundColor;
            else if (TransactionIsClosed) this.Foreground = TransactionClosedForegroundColor;
            else this.Foreground = new SolidColorBrush(Colors.Black);
        }

        #region Colors

        /// <summary>
        /// Static brushes taken from AppResources once and shared by every row instance.
        /// </summary>
        private static readonly SolidColorBrush AlternateBackgroundColor = AppResources.AlternateRowBackgroundSolidColorBrush;
        private static readonly SolidColorBrush LinkColor = AppResources.BlueSolidColorBrush;
        private static readonly SolidColorBrush RecentTransactionForegroundColor = AppResources.LightBlueSolidColorBrush;
        private static readonly SolidColorBrush TransactionClosedForegroundColor = AppResources.RedSolidColorBrush;

        #endregion
    }
}
