/*
 * Shows one rejected transaction as a row whose text is written by dependency-property change
 * callbacks, not by bindings. Expense, Time, TransactionDate, TransactionDescription and
 * TransactionType each format their new value straight into a named text block. DisplayBy and the
 * four project and task properties all lead to UpdateDisplayedBy, which picks which pair is shown
 * as text and which becomes the tooltip. The background is layered: RowNumber picks a striped base
 * brush, and UpdateVisualCues lays a selection or hover brush over it. Selection comes from
 * IsSelected and hover from the mouse enter and leave overrides.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    #region Using Directives

    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    #endregion



    public partial class RejectedTransactionRowControl : UserControl
    {
        #region Constants

        /// <summary>
        /// One brush instance is shared by every row. OnRowNumberChanged uses it as the base
        /// background for odd-numbered rows.
        /// </summary>
        private static readonly SolidColorBrush AlternateBackgroundColor = AppResources.AlternateRowBackgroundSolidColorBrush;

        #endregion



        #region Members

        /// <summary>
        /// True while the pointer is over the row. OnMouseEnter sets it and OnMouseLeave clears it;
        /// UpdateVisualCues then uses the hover brush unless the row is selected.
        /// </summary>
        private bool hasMouseFocus = false;

        // properties
        private bool isSelected = false;
        /// <summary>
        /// This is the base brush that UpdateVisualCues falls back to when the row is neither
        /// selected nor hovered. It starts white to match the constructor, because setting
        /// RowNumber to 0 (the property default) raises no change callback, so row 0 never replaces
        /// it.
        /// </summary>
        private SolidColorBrush backgroundColor = new SolidColorBrush(Colors.White);

        #endregion



        #region Method - RejectedTransactionRowControl

        /// <summary>
        /// Paints the row white and makes it a tab stop and hit-testable, so it can take part in
        /// tab navigation and receive the mouse enter and leave events that drive the hover cue.
        /// </summary>
        public RejectedTransactionRowControl()
        {
            this.InitializeComponent();
            this.layoutRoot.Background = new SolidColorBrush(Colors.White);
            this.IsTabStop = true;
            this.IsHitTestVisible = true;
        }

        /// <summary>
        /// Chains to the default constructor first, so layoutRoot exists before the RowNumber
        /// callback writes its background. For example, rowNumber 3 gives 3 % 2 = 1 and the
        /// alternate brush, while rowNumber 0 keeps the white default.
        /// </summary>
        public RejectedTransactionRowControl(int rowNumber)
            : this()
        {
            this.RowNumber = rowNumber;
        }

        #endregion



        #region Dependency Properties

        /// <summary>
        /// Each registration attaches a static callback, and those callbacks copy values into the
        /// text blocks, so a value appears on screen only if its callback writes it. The callbacks
        /// for TaskNumber, TransactionNumber and UserId are empty, so those values are stored but
        /// never drawn.
        /// </summary>
        public static readonly DependencyProperty DisplayByProperty = DependencyProperty.Register("DisplayBy", typeof(DisplayBy), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnDisplayByChanged));
        public static readonly DependencyProperty ExpenseProperty = DependencyProperty.Register("Expense", typeof(decimal), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnExpenseChanged));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnIsSelectedChanged));
        public static readonly DependencyProperty ProjectDescriptionProperty = DependencyProperty.Register("ProjectDescription", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnProjectDescriptionChanged));
        public static readonly DependencyProperty ProjectIdProperty = DependencyProperty.Register("ProjectId", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnProjectIdChanged));
        public static readonly DependencyProperty RowNumberProperty = DependencyProperty.Register("RowNumber", typeof(int), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnRowNumberChanged));
        public static readonly DependencyProperty TaskDescriptionProperty = DependencyProperty.Register("TaskDescription", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTaskDescriptionChanged));
        public static readonly DependencyProperty TaskIdProperty = DependencyProperty.Register("TaskId", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTaskIdChanged));
        public static readonly DependencyProperty TaskNumberProperty = DependencyProperty.Register("TaskNumber", typeof(int), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTaskNumberChanged));
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(decimal), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTimeChanged));
        public static readonly DependencyProperty TransactionDateProperty = DependencyProperty.Register("TransactionDate", typeof(DateTime), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTransactionDateChanged));
        public static readonly DependencyProperty TransactionDescriptionProperty = DependencyProperty.Register("TransactionDescription", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTransactionDescriptionChanged));
        public static readonly DependencyProperty TransactionNumberProperty = DependencyProperty.Register("TransactionNumber", typeof(int), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTransactionNumberChanged));
        public static readonly DependencyProperty TransactionTypeProperty = DependencyProperty.Register("TransactionType", typeof(TransactionType), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnTransactionTypeChanged));
        public static readonly DependencyProperty UserIdProperty = DependencyProperty.Register("UserId", typeof(string), typeof(RejectedTransactionRowControl), new PropertyMetadata(OnUserIdChanged));

        #endregion



        #region Dependency Property Imiplementations

        /// <summary>
        /// Chooses whether descriptions or IDs fill the project and task cells. Any change reruns
        /// UpdateDisplayedBy through OnDisplayByChanged.
        /// </summary>
        public DisplayBy DisplayBy
        {
            get
            {
                return (DisplayBy)this.GetValue(DisplayByProperty);
            }
            set
            {
                this.SetValue(DisplayByProperty, value);
            }
        }

        /// <summary>
        /// The attribute names a converter for this decimal, as TypeConverter attributes do for
        /// text values set in markup. New values reach expenseTextBlock only through
        /// OnExpenseChanged.
        /// </summary>
        [TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Expense
        {
            get
            {
                return (decimal)this.GetValue(ExpenseProperty);
            }
            set
            {
                this.SetValue(ExpenseProperty, value);
            }
        }

        /// <summary>
        /// Set by the owner of the row. OnIsSelectedChanged mirrors it into the isSelected field
        /// and repaints.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(IsSelectedProperty);
            }
            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Shown as text in Description mode and as the project tooltip otherwise.
        /// </summary>
        public string ProjectDescription
        {
            get
            {
                return (string)this.GetValue(ProjectDescriptionProperty);
            }
            set
            {
                this.SetValue(ProjectDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Shown as text unless DisplayBy is Description, in which case it becomes the project
        /// tooltip.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)this.GetValue(ProjectIdProperty);
            }
            set
            {
                this.SetValue(ProjectIdProperty, value);
            }
        }

        /// <summary>
        /// Zero-based position, used here only for striping: even rows are white and odd rows use
        /// the alternate brush.
        /// </summary>
        public int RowNumber
        {
            get
            {
                return (int)this.GetValue(RowNumberProperty);
            }
            set
            {
                this.SetValue(RowNumberProperty, value);
            }
        }

        public string TaskDescription
        {
            get
            {
                return (string)this.GetValue(TaskDescriptionProperty);
            }
            set
            {
                this.SetValue(TaskDescriptionProperty, value);
            }
        }

        public string TaskId
        {
            get
            {
                return (string)this.GetValue(TaskIdProperty);
            }
            set
            {
                this.SetValue(TaskIdProperty, value);
            }
        }

        public int TaskNumber
        {
            get
            {
                return (int)this.GetValue(TaskNumberProperty);
            }
            set
            {
                this.SetValue(TaskNumberProperty, value);
            }
        }

        [TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Time
        {
            get
            {
                return (decimal)this.GetValue(TimeProperty);
            }
            set
            {
                this.SetValue(TimeProperty, value);
            }
        }

        /// <summary>
        /// OnTransactionDateChanged turns new values into short-date text.
        /// </summary>
        [TypeConverter(typeof(TypeConverter<DateTime>))]
        public DateTime TransactionDate
        {
            get
            {
                return (DateTime)this.GetValue(TransactionDateProperty);
            }
            set
            {
                this.SetValue(TransactionDateProperty, value);
            }
        }

        public string TransactionDescription
        {
            get
            {
                return (string)this.GetValue(TransactionDescriptionProperty);
            }
            set
            {
                this.SetValue(TransactionDescriptionProperty, value);
            }
        }

        public int TransactionNumber
        {
            get
            {
                return (int)this.GetValue(TransactionNumberProperty);
            }
            set
            {
                this.SetValue(TransactionNumberProperty, value);
            }
        }

        public TransactionType TransactionType
        {
            get
            {
                return (TransactionType)this.GetValue(TransactionTypeProperty);
            }
            set
            {
                this.SetValue(TransactionTypeProperty, value);
            }
        }

        public string UserId
        {
            get
            {
                return (string)this.GetValue(UserIdProperty);
            }
            set
            {
                this.SetValue(UserIdProperty, value);
            }
        }

        #endregion



        #region Mouse States

        /// <summary>
        /// Hover is kept in a flag, not read from the pointer, so UpdateVisualCues can weigh it
        /// against selection in one place.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.hasMouseFocus = true;
            this.UpdateVisualCues();
        }

        /// <summary>
        /// Clearing the flag lets UpdateVisualCues fall back to the selection brush or the stripe
        /// brush.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.hasMouseFocus = false;
            this.UpdateVisualCues();
        }

        #endregion



        #region Dependency Properties

        /// <summary>
        /// A change of display mode swaps which values are text and which are tooltips, so both
        /// cells are recomputed.
        /// </summary>
        private static void OnDisplayByChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RejectedTransactionRowControl r)
            {
                r.UpdateDisplayedBy();
            }
        }

        private static void OnExpenseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                // Formats with the decimal ToString extension from the shared extensions
                // namespace, passing a currency symbol. The text block keeps only the formatted
                // string, not the decimal.
                r.expenseTextBlock.Text = ((decimal)e.NewValue).ToString(2, "$", true);
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                // The field is copied first because UpdateVisualCues reads isSelected, not the
                // dependency property. Repainting before the copy would show the old state.
                r.isSelected = (bool)e.NewValue;
                r.UpdateVisualCues();
            }
        }

        /// <summary>
        /// An object initializer can set the four project and task values in any order. Each one
        /// reruns UpdateDisplayedBy, so the call after the last assignment sees them all.
        /// </summary>
        private static void OnProjectDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RejectedTransactionRowControl r)
            {
                r.UpdateDisplayedBy();
            }
        }

        private static void OnProjectIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RejectedTransactionRowControl r)
            {
                r.UpdateDisplayedBy();
            }
        }

        private static void OnRowNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            // Even numbers get a fresh white brush and odd numbers share AlternateBackgroundColor.
            // For example, 4 % 2 = 0 gives white and 5 % 2 = 1 gives the alternate brush.
            if (r.RowNumber % 2 == 0)
            {
                r.backgroundColor = new SolidColorBrush(Colors.White);
            }
            else
            {
                r.backgroundColor = AlternateBackgroundColor;
            }

            // The new base brush is written straight to layoutRoot here, without going through
            // UpdateVisualCues.
            r.layoutRoot.Background = r.backgroundColor;
        }

        private static void OnTaskDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RejectedTransactionRowControl r)
            {
                r.UpdateDisplayedBy();
            }
        }

        private static void OnTaskIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RejectedTransactionRowControl r)
            {
                r.UpdateDisplayedBy();
            }
        }

        private static void OnTaskNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                // Uses the same extension formatting as Expense, but without a currency symbol
                // argument.
                r.timeTextBlock.Text = ((decimal)e.NewValue).ToString(2, true);
            }
        }

        private static void OnTransactionDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                // ToShortDateString follows the current culture's short date pattern.
                r.transactionDateTextBlock.Text = ((DateTime)e.NewValue).ToShortDateString();
            }
        }

        private static void OnTransactionDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                r.transactionDescriptionTextBlock.Text = (string)e.NewValue;
            }
        }

        private static void OnTransactionNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnTransactionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RejectedTransactionRowControl r = d as RejectedTransactionRowControl;

            if (r != null)
            {
                // Shows the enum member's name as the text.
                r.transactionTypeTextBlock.Text = ((TransactionType)e.NewValue).ToString();
            }
        }

        private static void OnUserIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion



        #region Methods

        /// <summary>
        /// Called from five property callbacks. In Description mode the text blocks show the
        /// descriptions and the IDs become tooltips. Any other DisplayBy value shows the IDs, with
        /// the descriptions as tooltips.
        /// </summary>
        private void UpdateDisplayedBy()
        {
            if (this.DisplayBy == DisplayBy.Description)
            {
                this.projectTextBlock.Text = this.ProjectDescription;
                this.taskTextBlock.Text = this.TaskDescription;

                ToolTipService.SetToolTip(this.projectTextBlock, this.ProjectId);
                ToolTipService.SetToolTip(this.taskTextBlock, this.TaskId);
            }
            else
            {
                this.projectTextBlock.Text = this.ProjectId;
                this.taskTextBlock.Text = this.TaskId;

                ToolTipService.SetToolTip(this.projectTextBlock, this.ProjectDescription);
                ToolTipService.SetToolTip(this.taskTextBlock, this.TaskDescription);
            }
        }

        /// <summary>
        /// Picks one background by precedence: selected beats hovered, and hovered beats the stored
        /// stripe brush, so a selected row keeps its selection colour while the mouse passes over
        /// it. The first two branches build a new fixed opaque brush on every call.
        /// </summary>
        private void UpdateVisualCues()
        {
            if (this.isSelected)
            {
                this.layoutRoot.Background = new SolidColorBrush(Color.FromArgb(255, 191, 239, 239));
            }
            else if (this.hasMouseFocus)
            {
                this.layoutRoot.Background = new SolidColorBrush(Color.FromArgb(255, 218, 244, 244));
            }
            else
            {
                this.layoutRoot.Background = this.backgroundColor;
            }
        }

        #endregion
    }
}
