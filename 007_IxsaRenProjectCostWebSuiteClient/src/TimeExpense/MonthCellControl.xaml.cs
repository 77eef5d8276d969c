/*
 * Draws one cell of a month calendar: the day number, time and expense totals for that day, or a
 * week-total cell. Each dependency property's change callback re-runs only the Set… helpers that
 * depend on it, which update the label, background, totals, colours, opacity and tooltips. A
 * private hover flag combined with Busy decides the border. Releasing the left button runs
 * ClickCommand with the cell's Date. The cell's tooltip tells the user whether a click opens the
 * day view or the week view.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class MonthCellControl : UserControl
    {
        /// <summary>
        /// While Busy, the text is dimmed to half opacity, the hover border is suppressed, and the
        /// cell tooltip is replaced by a zero-size one.
        /// </summary>
        public static readonly DependencyProperty BusyProperty = DependencyProperty.Register("Busy",
            typeof(bool), typeof(MonthCellControl), new PropertyMetadata(OnBusyChanged));

        /// <summary>
        /// The change callback is empty; the command is read only when the cell is clicked.
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register("ClickCommand",
            typeof(DelegateCommand<DateTime>), typeof(MonthCellControl), new PropertyMetadata(null, OnClickCommandChanged));

        public static readonly DependencyProperty DateProperty = DependencyProperty.Register("Date",
            typeof(DateTime), typeof(MonthCellControl), new PropertyMetadata(OnDateChanged));

        public static readonly DependencyProperty ExpenseProperty = DependencyProperty.Register("Expense",
            typeof(decimal), typeof(MonthCellControl), new PropertyMetadata(OnExpenseChanged));

        public static readonly DependencyProperty ExpenseClosedProperty = DependencyProperty.Register("ExpenseClosed",
            typeof(bool), typeof(MonthCellControl), new PropertyMetadata(OnExpenseClosedChanged));

        public static readonly DependencyProperty ExpenseCountProperty = DependencyProperty.Register("ExpenseCount",
            typeof(int), typeof(MonthCellControl), new PropertyMetadata(OnExpenseCountChanged));

        /// <summary>
        /// Registered without metadata and so with no change callback. Changing IsWeekTotalCell on
        /// its own does not refresh the label, background or tooltip; it shows the next time Date,
        /// SelectedMonth or Busy changes.
        /// </summary>
        public static readonly DependencyProperty IsWeekTotalCellProperty = DependencyProperty.Register(@"IsWeekTotalCell",
            typeof(bool), typeof(MonthCellControl), null);

        /// <summary>
        /// Only its year and month are used, to decide whether Date falls in the displayed month.
        /// </summary>
        public static readonly DependencyProperty SelectedMonthProperty = DependencyProperty.Register("SelectedMonth",
            typeof(DateTime), typeof(MonthCellControl), new PropertyMetadata(OnSelectedMonthChanged));

        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time",
            typeof(decimal), typeof(MonthCellControl), new PropertyMetadata(OnTimeChanged));

        public static readonly DependencyProperty TimeClosedProperty = DependencyProperty.Register("TimeClosed",
            typeof(bool), typeof(MonthCellControl), new PropertyMetadata(OnTimeClosedChanged));

        public static readonly DependencyProperty TimeCountProperty = DependencyProperty.Register("TimeCount",
            typeof(int), typeof(MonthCellControl), new PropertyMetadata(OnTimeCountChanged));

        private readonly Brush cellBorderBrushHighlight = AppResources.BlueBorderSolidColorBrush;
        private readonly Brush cellBorderBrushNormal = new SolidColorBrush(Colors.Transparent);
        private readonly Brush cellBackgroundColorWeekTotal = new SolidColorBrush(Color.FromArgb(255, 225, 235, 251));
        private readonly Brush cellBackgroundColorToday = new SolidColorBrush(Color.FromArgb(255, 255, 255, 207));
        private readonly Brush cellBackgroundColorNormal = new SolidColorBrush(Colors.White);
        private readonly Brush cellBackgroundColorNotCurrentMonth = new SolidColorBrush(Color.FromArgb(255, 235, 239, 231));
        private readonly Brush foregroundColorPeriodClosed = AppResources.RedSolidColorBrush;
        private readonly Brush foregroundColorPeriodOpen = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Given zero width and height in the constructor. While Busy it replaces the cell tooltip,
        /// so nothing visible pops up.
        /// </summary>
        private readonly ToolTip blankToolTip = new ToolTip();
        /// <summary>
        /// Set by MouseEnter and MouseLeave and cleared after a click; SetCellBorderBrush combines
        /// it with Busy.
        /// </summary>
        private bool mouseOver = false;

        public MonthCellControl()
        {
            InitializeComponent();
            blankToolTip.Width = 0;
            blankToolTip.Height = 0;
        }

        public bool Busy
        {
            get { return (bool)GetValue(BusyProperty); }
            set { SetValue(BusyProperty, value); }
        }

        public DelegateCommand<DateTime> ClickCommand
        {
            get { return (DelegateCommand<DateTime>)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        [TypeConverter(typeof(System.Windows.Controls.DateTimeTypeConverter))]
        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        [TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Expense
        {
            get { return (decimal)GetValue(ExpenseProperty); }
            set { SetValue(ExpenseProperty, value); }
        }

        public bool ExpenseClosed
        {
            get { return (bool)GetValue(ExpenseClosedProperty); }
            set { SetValue(ExpenseClosedProperty, value); }
        }

        public int ExpenseCount
        {
            get { return (int)GetValue(ExpenseCountProperty); }
            set { SetValue(ExpenseCountProperty, value); }
        }

        public bool IsWeekTotalCell
        {
            get { return (bool)GetValue(IsWeekTotalCellProperty); }
            set { SetValue(IsWeekTotalCellProperty, value); }
        }

        [TypeConverter(typeof(System.Windows.Controls.DateTimeTypeConverter))]
        public DateTime SelectedMonth
        {
            get { return (DateTime)GetValue(SelectedMonthProperty); }
            set { SetValue(SelectedMonthProperty, value); }
        }

        [TypeConverter(typeof(TypeConverter<decimal>))]
        public decimal Time
        {
            get { return (decimal)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        public bool TimeClosed
        {
            get { return (bool)GetValue(TimeClosedProperty); }
            set { SetValue(TimeClosedProperty, value); }
        }

        public int TimeCount
        {
            get { return (int)GetValue(TimeCountProperty); }
            set { SetValue(TimeCountProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            mouseOver = true;
            SetCellBorderBrush();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            mouseOver = false;
            SetCellBorderBrush();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Runs only when a command is set and CanExecute(Date) is true. Afterwards the hover flag
        /// is cleared, so the highlight goes away even though the pointer is still over the cell,
        /// until the next MouseEnter. The base handler is called in either case.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (ClickCommand != null && ClickCommand.CanExecute(Date))
            {
                ClickCommand.Execute(Date);
                mouseOver = false;
                SetCellBorderBrush();
            }
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// The property is registered on MonthCellControl, so d is this control type and the cast
        /// result is not null-checked.
        /// </summary>
        private static void OnBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetCellBorderBrush();
            control.SetOpacity();
            control.SetToolTip();
        }

        private static void OnClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Date and SelectedMonth trigger the same three refreshes, because the day label, the
        /// background and the tooltip all depend on Date.
        /// </summary>
        private static void OnDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetDayLabel();
            control.SetBackgroundColor();
            control.SetToolTip();
        }

        private static void OnExpenseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetExpense();
        }

        private static void OnExpenseClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetExpenseForeground();
        }

        /// <summary>
        /// A change in count refreshes the text as well as the tooltip, because the amount is blank
        /// whenever the count is zero.
        /// </summary>
        private static void OnExpenseCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetExpense();
            control.SetExpenseToolTip();
        }

        private static void OnSelectedMonthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetDayLabel();
            control.SetBackgroundColor();
            control.SetToolTip();
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetTime();
        }

        private static void OnTimeClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetTimeForeground();
        }

        private static void OnTimeCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as MonthCellControl;
            control.SetTime();
            control.SetTimeToolTip();
        }

        /// <summary>
        /// Checks in order: week-total cell, then today, then inside the selected month, then any
        /// other day. For example, a today cell from the next month still gets the today
        /// background, because that check comes before the month test.
        /// </summary>
        private void SetBackgroundColor()
        {
            if (IsWeekTotalCell)
            {
                layoutRoot.Background = cellBackgroundColorWeekTotal;
            }
            else if (Date.Date == DateTime.Today.ToUnspecifiedKind())
            {
                layoutRoot.Background = cellBackgroundColorToday;
            }
            else if (Date.Year == SelectedMonth.Year && Date.Month == SelectedMonth.Month)
            {
                layoutRoot.Background = cellBackgroundColorNormal;
            }
            else
            {
                layoutRoot.Background = cellBackgroundColorNotCurrentMonth;
            }
        }

        /// <summary>
        /// The highlight shows only while the pointer is over the cell and it is not Busy.
        /// </summary>
        private void SetCellBorderBrush()
        {
            if (!Busy && mouseOver)
            {
                layoutRoot.BorderBrush = cellBorderBrushHighlight;
            }
            else
            {
                layoutRoot.BorderBrush = cellBorderBrushNormal;
            }
        }

        private void SetDayLabel()
        {
            // Week-total cells, and cells still holding the default DateTime.MinValue, show no day
            // number.
            if (!IsWeekTotalCell && Date != DateTime.MinValue)
            {
                dayLabelTextBox.Text = Date.Day.ToString();
            }
            else
            {
                dayLabelTextBox.Text = string.Empty;
            }
        }

        private void SetExpense()
        {
            // The amount is shown only when ExpenseCount is not zero. A zero total with
            // transactions is still shown; any total with no transactions is blank.
            expenseTextBox.Text = (ExpenseCount != 0) ? Expense.ToString(2, "$", false) : string.Empty;
        }

        private void SetExpenseForeground()
        {
            if (ExpenseClosed)
            {
                expenseLabelTextBox.Foreground = foregroundColorPeriodClosed;
                expenseTextBox.Foreground = foregroundColorPeriodClosed;
            }
            else
            {
                expenseLabelTextBox.Foreground = foregroundColorPeriodOpen;
                expenseTextBox.Foreground = foregroundColorPeriodOpen;
            }
        }

        private void SetExpenseToolTip()
        {
            string toolTip = null;
            if (ExpenseCount > 0)
            {
                // A count of 1 gives "1 Expense Transaction" and a count of 3 gives "3 Expense
                // Transactions". A count of zero or below leaves null, which removes the tooltip.
                toolTip = string.Format("{0} Expense Transaction{1}", ExpenseCount, (ExpenseCount == 1) ? string.Empty : "s");
            }
            ToolTipService.SetToolTip(expenseTextBox, toolTip);
        }

        private void SetOpacity()
        {
            double opacity = Busy ? 0.5 : 1.0;
            dayLabelTextBox.Opacity = opacity;
            timeLabelTextBox.Opacity = opacity;
            timeTextBox.Opacity = opacity;
            expenseLabelTextBox.Opacity = opacity;
            expenseTextBox.Opacity = opacity;
        }

        private void SetTime()
        {
            // Blank when TimeCount is zero, the same rule as SetExpense.
            timeTextBox.Text = (TimeCount != 0) ? Time.ToString(2, false) : string.Empty;
        }

        private void SetTimeForeground()
        {
            if (TimeClosed)
            {
                timeLabelTextBox.Foreground = foregroundColorPeriodClosed;
                timeTextBox.Foreground = foregroundColorPeriodClosed;
            }
            else
            {
                timeLabelTextBox.Foreground = foregroundColorPeriodOpen;
                timeTextBox.Foreground = foregroundColorPeriodOpen;
            }
        }

        private void SetTimeToolTip()
        {
            string toolTip = null;
            if (TimeCount > 0)
            {
                // Same pluralising as the expense tooltip; a null tooltip removes it from the time
                // text.
                toolTip = string.Format("{0} Time Transaction{1}", TimeCount, (TimeCount == 1) ? string.Empty : "s");
            }
            ToolTipService.SetToolTip(timeTextBox, toolTip);
        }

        /// <summary>
        /// Busy takes precedence over the cell type. {0:D} formats the date with the current
        /// culture's long date pattern; for a week-total cell, Date is named as the start of the
        /// week.
        /// </summary>
        private void SetToolTip()
        {
            object toolTip = null;
            if (Busy)
            {
                toolTip = blankToolTip;
            }
            else if (IsWeekTotalCell)
            {
                toolTip = string.Format("Click to open week view for week beginning {0:D}", Date);
            }
            else
            {
                toolTip = string.Format("Click to open day view for {0:D}", Date);
            }
            ToolTipService.SetToolTip(layoutRoot, toolTip);
        }

    }
}
