/*
 * Shows one project and task row of a weekly time and expense grid: seven time boxes and seven
 * expense boxes, one per day starting at WeekBegin, plus weekly totals. Changes to the summaries,
 * closed-day flags and new-row state all funnel into UpdateDayFields, which ties each day's boxes
 * to a WeekViewDaySummary through their Tag and sets values, colours, tooltips and whether the box
 * can be edited. Editing a time box runs through Time_ValueChanged, an optional delete
 * confirmation and an optional reason-code prompt before a WeekSaveTransaction reaches
 * SaveTransactionCommand. While a summary reports that it is updating, its time box is locked;
 * when that update ends on a new row, the row becomes an ordinary row and NewRowCommitted fires.
 * Project and task IDs, whether typed or picked through a lookup, are checked through App.Data
 * and, while the row is new, copied into every day summary.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	using System.Windows.Shapes;

	public partial class WeekRowControl : UserControl
	{
		#region Public events

		/// <summary>
		/// Raised only on a true-to-false change of IsNewRow, and only after UpdateDayFields has
		/// redrawn the row. The control makes that change itself in WeekViewDaySummary_Changed when
		/// a new row's summary finishes updating.
		/// </summary>
		public event EventHandler NewRowCommitted;

		#endregion

		#region Public properties

		/// <summary>
		/// Only affects rows that are not new: when false, a day with no time transaction gets a
		/// disabled time box. Changing it reruns UpdateDayFields.
		/// </summary>
		public bool AllowNewTransaction
		{
			get { return (bool)GetValue(AllowNewTransactionProperty); }
			set { SetValue(AllowNewTransactionProperty, value); }
		}

		/// <summary>
		/// Days are matched to summaries by exact Date equality with WeekBegin plus the day offset.
		/// Each matched summary becomes the Tag of that day's time and expense boxes. Assigning a
		/// new collection moves the UpdatingChanged subscriptions from the old items to the new
		/// ones.
		/// </summary>
		public Collection<WeekViewDaySummary> DaySummaries
		{
			get { return (Collection<WeekViewDaySummary>)GetValue(DaySummariesProperty); }
			set { SetValue(DaySummariesProperty, value); }
		}

		/// <summary>
		/// Read only when it holds exactly seven flags, with index 0 for WeekBegin. Any other
		/// count, or null, makes every expense day count as open.
		/// </summary>
		public Collection<bool> ExpenseClosed
		{
			get { return (Collection<bool>)GetValue(ExpenseClosedProperty); }
			set { SetValue(ExpenseClosedProperty, value); }
		}

		/// <summary>
		/// While true, the ID boxes and lookup buttons are usable, and ID or task-number changes
		/// are pushed into every day summary. It also decides which branch of UpdateDayFields
		/// styles the day boxes.
		/// </summary>
		public bool IsNewRow
		{
			get { return (bool)GetValue(IsNewRowProperty); }
			set { SetValue(IsNewRowProperty, value); }
		}

		/// <summary>
		/// Applies to the seven time boxes only; expense boxes are left as they are.
		/// </summary>
		public bool NegativeTimeAllowed
		{
			get { return (bool)GetValue(NegativeTimeAllowedProperty); }
			set { SetValue(NegativeTimeAllowedProperty, value); }
		}

		/// <summary>
		/// Run on a double-click of a day value. If it is null or CanExecute returns false, the day
		/// view for that date opens instead.
		/// </summary>
		public DelegateCommand<OpenTransaction> OpenTransactionCommand
		{
			get { return (DelegateCommand<OpenTransaction>)GetValue(OpenTransactionCommandProperty); }
			set { SetValue(OpenTransactionCommandProperty, value); }
		}

		/// <summary>
		/// Shown as the tooltip of the project ID box and its rectangle; a blank value removes the
		/// tooltip.
		/// </summary>
		public string ProjectDescription
		{
			get { return (string)GetValue(ProjectDescriptionProperty); }
			set { SetValue(ProjectDescriptionProperty, value); }
		}

		/// <summary>
		/// Mirrored into the project text box and the view model. On a new row it is also copied
		/// into every day summary so that a save carries it.
		/// </summary>
		public string ProjectId
		{
			get { return (string)GetValue(ProjectIdProperty); }
			set { SetValue(ProjectIdProperty, value); }
		}

		/// <summary>
		/// Its parity picks the background: even rows are white and odd rows use the alternate
		/// brush.
		/// </summary>
		public int RowNumber
		{
			get { return (int)GetValue(RowNumberProperty); }
			set { SetValue(RowNumberProperty, value); }
		}

		/// <summary>
		/// Receives the WeekSaveTransaction built from an edited time box. Nothing is sent if it is
		/// null or CanExecute returns false.
		/// </summary>
		public DelegateCommand<WeekSaveTransaction> SaveTransactionCommand
		{
			get { return (DelegateCommand<WeekSaveTransaction>)GetValue(SaveTransactionCommandProperty); }
			set { SetValue(SaveTransactionCommandProperty, value); }
		}

		public string TaskDescription
		{
			get { return (string)GetValue(TaskDescriptionProperty); }
			set { SetValue(TaskDescriptionProperty, value); }
		}

		public string TaskId
		{
			get { return (string)GetValue(TaskIdProperty); }
			set { SetValue(TaskIdProperty, value); }
		}

		/// <summary>
		/// Never displayed; it only flows into the view model and, on new rows, into the day
		/// summaries.
		/// </summary>
		public int TaskNumber
		{
			get { return (int)GetValue(TaskNumberProperty); }
			set { SetValue(TaskNumberProperty, value); }
		}

		/// <summary>
		/// Read only when it holds exactly seven flags, index 0 being WeekBegin; any other count
		/// leaves every time day open.
		/// </summary>
		public Collection<bool> TimeClosed
		{
			get { return (Collection<bool>)GetValue(TimeClosedProperty); }
			set { SetValue(TimeClosedProperty, value); }
		}

		/// <summary>
		/// Day 0 of the row. Only its Date part is used, so a WeekBegin of 3 March 14:00 still
		/// matches summaries dated 3 March through 9 March at midnight.
		/// </summary>
		public DateTime WeekBegin
		{
			get { return (DateTime)GetValue(WeekBeginProperty); }
			set { SetValue(WeekBeginProperty, value); }
		}

		#endregion

		#region Private constants

		/// <summary>
		/// Tooltip texts. UpdateDayFields joins a status text and an action text with two spaces,
		/// for example the closed-period text followed by the double-click-for-day-view text.
		/// </summary>
		private const string DoubleClickForDayViewMessage = "Double-Click to go to Day view.";
		private const string DoubleClickForRejectionsViewMessage = "Double-Click to go to Exceptions view.";
		private const string DoubleClickForTransactionViewMessage = "Double-Click to view transaction.";
		private const string MoreThanOneTransactionMessage = "This value represents more than one transaction.";
		private const string NewTransactionsNotAllowed = "New transactions are not allowed for this Project/Task.";
		private const string PeriodIsClosedMessage = "Period is closed.";
		private const string TransactionIsClosedMessage = "This transaction is closed.";
		private const string TransactionIsRejectedMessage = "This is an exception transaction.";

		#endregion

		#region Public dependency properties

		/// <summary>
		/// The flag and summary callbacks rerun UpdateDayFields; the ID and description callbacks
		/// update text boxes, tooltips, the view model and, on new rows, the summaries.
		/// </summary>
		public static readonly DependencyProperty AllowNewTransactionProperty =
			DependencyProperty.Register("AllowNewTransaction", typeof(bool), typeof(WeekRowControl),
				new PropertyMetadata(OnAllowNewTransactionChanged));

		public static readonly DependencyProperty DaySummariesProperty =
			DependencyProperty.Register("DaySummaries", typeof(Collection<WeekViewDaySummary>), typeof(WeekRowControl),
				new PropertyMetadata(OnDaySummariesChanged));

		public static readonly DependencyProperty ExpenseClosedProperty =
			DependencyProperty.Register("ExpenseClosed", typeof(Collection<bool>), typeof(WeekRowControl),
				new PropertyMetadata(OnExpenseClosedChanged));

		public static readonly DependencyProperty IsNewRowProperty =
			DependencyProperty.Register("IsNewRow", typeof(bool), typeof(WeekRowControl),
				new PropertyMetadata(OnIsNewRowChanged));

		public static readonly DependencyProperty NegativeTimeAllowedProperty =
			DependencyProperty.Register("NegativeTimeAllowed", typeof(bool), typeof(WeekRowControl),
				new PropertyMetadata(OnNegativeTimeAllowedChanged));

		public static readonly DependencyProperty OpenTransactionCommandProperty =
			DependencyProperty.Register("OpenTransactionCommand", typeof(DelegateCommand<OpenTransaction>),
				typeof(WeekRowControl),
				new PropertyMetadata(OnOpenTransactionCommandChanged));

		public static readonly DependencyProperty ProjectDescriptionProperty =
			DependencyProperty.Register("ProjectDescription", typeof(string), typeof(WeekRowControl),
				new PropertyMetadata(OnProjectDescriptionChanged));

		public static readonly DependencyProperty ProjectIdProperty =
			DependencyProperty.Register("ProjectId", typeof(string), typeof(WeekRowControl),
				new PropertyMetadata(OnProjectIdChanged));

		public static readonly DependencyProperty RowNumberProperty =
			DependencyProperty.Register("RowNumber", typeof(int), typeof(WeekRowControl), new PropertyMetadata(OnRowNumberChanged));

		public static readonly DependencyProperty SaveTransactionCommandProperty =
			DependencyProperty.Register("SaveTransactionCommand", typeof(DelegateCommand<WeekSaveTransaction>), typeof(WeekRowControl),
				new PropertyMetadata(null, OnSaveTransactionCommandChanged));

		public static readonly DependencyProperty TaskDescriptionProperty =
			DependencyProperty.Register("TaskDescription", typeof(string), typeof(WeekRowControl),
				new PropertyMetadata(OnTaskDescriptionChanged));

		public static readonly DependencyProperty TaskIdProperty =
			DependencyProperty.Register("TaskId", typeof(string), typeof(WeekRowControl),
				new PropertyMetadata(OnTaskIdChanged));

		public static readonly DependencyProperty TaskNumberProperty =
			DependencyProperty.Register("TaskNumber", typeof(int), typeof(WeekRowControl), new PropertyMetadata(OnTaskNumberChanged));

		public static readonly DependencyProperty TimeClosedProperty =
			DependencyProperty.Register("TimeClosed", typeof(Collection<bool>), typeof(WeekRowControl),
				new PropertyMetadata(OnTimeClosedChanged));

		public static readonly DependencyProperty WeekBeginProperty =
			DependencyProperty.Register("WeekBegin", typeof(DateTime), typeof(WeekRowControl), new PropertyMetadata(OnWeekBeginChanged));

		#endregion

		#region Private static constants

		/// <summary>
		/// Shared by every row instance, so a change to one of these brushes would recolour all
		/// rows at once.
		/// </summary>
		private static readonly SolidColorBrush AlternateBackgroundColorBrush = AppResources.AlternateRowBackgroundSolidColorBrush;
		private static readonly SolidColorBrush BlackColorBrush = new SolidColorBrush(Colors.Black);
		private static readonly SolidColorBrush LightBlueColorBrush = AppResources.LightBlueSolidColorBrush;
		private static readonly SolidColorBrush RedColorBrush = AppResources.RedSolidColorBrush;

		#endregion

		#region Private fields

		/// <summary>
		/// Index i of each of these four arrays is day i after WeekBegin; they are filled in that
		/// order in the constructor.
		/// </summary>
		private readonly DecimalTextBox[] expenseDecimalTextBoxes;

		private readonly Rectangle[] expenseRectangles;
		private readonly DecimalTextBox[] timeDecimalTextBoxes;
		private readonly Rectangle[] timeRectangles;
		/// <summary>
		/// The box to refocus after a dialog closes. It is cleared at the start of every time
		/// change, so a callback only restores focus for the edit that opened it.
		/// </summary>
		private DecimalTextBox saveFocus;
		/// <summary>
		/// Created only outside design mode, so the property callbacks that use it check
		/// App.IsInDesignMode first.
		/// </summary>
		private WeekRowViewModel weekRowViewModel;
		/// <summary>
		/// Text of the ID box when it gained focus; LostFocus compares against it so that leaving
		/// an unchanged box triggers no lookup.
		/// </summary>
		private string oldProjectId = null;
		private string oldTaskId = null;
		/// <summary>
		/// Set only by the four-argument constructor. When true, double-clicks do nothing, expense
		/// styling is skipped and every time box of an existing row is disabled.
		/// </summary>
		private bool isAllCompaniesView;

		#endregion

		#region Constructors

		public WeekRowControl()
		{
			InitializeComponent();
			// The arrays are built after InitializeComponent because the named boxes and
			// rectangles exist only from then on.
			this.expenseDecimalTextBoxes = new[] { this.expense0TextBox, this.expense1TextBox, this.expense2TextBox, this.expense3TextBox, this.expense4TextBox, this.expense5TextBox, this.expense6TextBox };
			this.expenseRectangles = new[] { this.expense0Rectangle, this.expense1Rectangle, this.expense2Rectangle, this.expense3Rectangle, this.expense4Rectangle, this.expense5Rectangle, this.expense6Rectangle };
			this.timeDecimalTextBoxes = new[] { this.time0TextBox, this.time1TextBox, this.time2TextBox, this.time3TextBox, this.time4TextBox, this.time5TextBox, this.time6TextBox };
			this.timeRectangles = new[] { this.time0Rectangle, this.time1Rectangle, this.time2Rectangle, this.time3Rectangle, this.time4Rectangle, this.time5Rectangle, this.time6Rectangle };
			// The default RowNumber of 0 fires no change callback, so the even-row white
			// background has to be set here.
			this.layoutRoot.Background = new SolidColorBrush(Colors.White);
			// The default value of false fires no callback either, so the time boxes are given
			// that setting explicitly.
			this.SetNegativeTimeAllowed(false);

			if (App.IsInDesignMode == false)
			{
				this.projectIdTextBox.GotFocus += ProjectIdTextBox_GotFocus;
				this.projectIdTextBox.LostFocus += ProjectIdTextBox_LostFocus;
				this.taskIdTextBox.GotFocus += TaskIdTextBox_GotFocus;
				this.taskIdTextBox.LostFocus += TaskIdTextBox_LostFocus;
				// Only time boxes are wired for edits, so expense values are shown but never saved
				// from this control.
				foreach (var decimalTextBox in this.timeDecimalTextBoxes)
				{
					decimalTextBox.ValueChanged += this.Time_ValueChanged;
				}

				this.weekRowViewModel = new WeekRowViewModel();
				// Bindings inside layoutRoot resolve against the view model, while the control's
				// own dependency properties stay free for outside binding.
				this.layoutRoot.DataContext = this.weekRowViewModel;
				this.Unloaded += WeekRowControl_Unloaded;
			}
		}

		/// <summary>
		/// this() runs first, so the box arrays and the view model exist before WeekBegin and
		/// RowNumber fire their callbacks.
		/// </summary>
		public WeekRowControl(DateTime weekBegin, int rowNumber, bool isAllCompaniesView, bool isEnabled)
			: this()
		{
			this.WeekBegin = weekBegin;
			this.RowNumber = rowNumber;
			this.isAllCompaniesView = isAllCompaniesView;
			SetIsEnabled(isEnabled);
		}

		~WeekRowControl()
		{
			foreach (var decimalTextBox in this.timeDecimalTextBoxes)
			{
				decimalTextBox.ValueChanged -= this.Time_ValueChanged;
			}
		}

		#endregion

		#region Public dependency event handlers

		private static void OnAllowNewTransactionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.UpdateDayFields();
			}
		}

		private static void OnDaySummariesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				// The old collection is passed so its items can be unsubscribed before the new
				// ones are subscribed and the row is redrawn.
				control.DaySummariesChanged(e.OldValue as Collection<WeekViewDaySummary>);
				control.UpdateDayFields();
			}
		}

		private static void OnExpenseClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.UpdateDayFields();
			}
		}

		private static void OnIsNewRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				// Redrawing first means listeners of NewRowCommitted already see the row in its
				// committed, non-editable form.
				control.UpdateDayFields();
				if ((bool)e.NewValue == false && (bool)e.OldValue == true)
				{
					var handler = control.NewRowCommitted;
					if (handler != null)
					{
						handler(control, EventArgs.Empty);
					}
				}
			}
		}

		private static void OnNegativeTimeAllowedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.SetNegativeTimeAllowed((bool)e.NewValue);
			}
		}

		private static void OnOpenTransactionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private static void OnProjectDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				if (string.IsNullOrWhiteSpace((string)e.NewValue) == false)
				{
					ToolTipService.SetToolTip(control.projectIdTextBox, (string)e.NewValue);
					ToolTipService.SetToolTip(control.projectIdRectangle, (string)e.NewValue);
				}
				else
				{
					ToolTipService.SetToolTip(control.projectIdTextBox, null);
					ToolTipService.SetToolTip(control.projectIdRectangle, null);
				}
			}
		}

		/// <summary>
		/// The text box is updated even in design mode; the view model and summaries are touched
		/// only when the view model exists.
		/// </summary>
		private static void OnProjectIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.projectIdTextBox.Text = (string)e.NewValue;

				if (App.IsInDesignMode == false)
				{
					control.weekRowViewModel.ProjectId = (string)e.NewValue;
					// On a new row, every day summary takes the ID so that a save from any day
					// carries the chosen project.
					if (control.IsNewRow && control.DaySummaries != null)
					{
						foreach (var weekViewDaySummary in control.DaySummaries)
						{
							weekViewDaySummary.ProjectId = (string)e.NewValue;
						}
					}
				}
			}
		}

		private static void OnRowNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				// For example, row 3 gives 3 % 2 = 1 and gets the alternate background, while row
				// 4 stays white.
				if (control.RowNumber % 2 == 0)
				{
					control.layoutRoot.Background = new SolidColorBrush(Colors.White);
				}
				else
				{
					control.layoutRoot.Background = AlternateBackgroundColorBrush;
				}
			}
		}

		private static void OnSaveTransactionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private static void OnTaskDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				if (string.IsNullOrWhiteSpace((string)e.NewValue) == false)
				{
					ToolTipService.SetToolTip(control.taskIdTextBox, (string)e.NewValue);
					ToolTipService.SetToolTip(control.taskIdRectangle, (string)e.NewValue);
				}
				else
				{
					ToolTipService.SetToolTip(control.taskIdTextBox, null);
					ToolTipService.SetToolTip(control.taskIdRectangle, null);
				}
			}
		}

		private static void OnTaskIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.taskIdTextBox.Text = (string)e.NewValue;

				if (App.IsInDesignMode == false)
				{
					control.weekRowViewModel.TaskId = (string)e.NewValue;
					// Same as for the project: a new row's summaries take the task ID for later
					// saves.
					if (control.IsNewRow && control.DaySummaries != null)
					{
						foreach (var weekViewDaySummary in control.DaySummaries)
						{
							weekViewDaySummary.TaskId = (string)e.NewValue;
						}
					}
				}
			}
		}

		private static void OnTaskNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			// The whole body is skipped in design mode, because it only touches the view model and
			// the summaries.
			if (control != null && App.IsInDesignMode == false)
			{
				control.weekRowViewModel.TaskNumber = (int)e.NewValue;
				if (control.IsNewRow && control.DaySummaries != null)
				{
					foreach (var weekViewDaySummary in control.DaySummaries)
					{
						weekViewDaySummary.TaskNumber = (int)e.NewValue;
					}
				}
			}
		}

		private static void OnTimeClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as WeekRowControl;
			if (control != null)
			{
				control.UpdateDayFields();
			}
		}

		private static void OnWeekBeginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		#endregion

		#region "Event handlers"

		/// <summary>
		/// A dependency property fires its callback only when the value changes. Setting thirty
		/// spaces first guarantees that the final empty value does change it, so OnTaskIdChanged
		/// clears the text box even when TaskId was already empty but the box held typed text.
		/// </summary>
		private void ClearTaskId()
		{
			this.TaskId = new string(' ', 30);
			this.TaskId = string.Empty;
		}

		private void DaySummariesChanged(Collection<WeekViewDaySummary> oldWeekViewDaySummaries)
		{
			// Detaching the old items keeps a replaced collection from updating this row's boxes
			// and totals.
			if (oldWeekViewDaySummaries != null)
			{
				foreach (var weekViewDaySummary in oldWeekViewDaySummaries)
				{
					weekViewDaySummary.UpdatingChanged -= WeekViewDaySummary_Changed;
				}
			}
			if (this.DaySummaries != null)
			{
				// Only the items present when the collection is assigned are subscribed; items
				// added to the same collection later get no handler.
				foreach (var weekViewDaySummary in this.DaySummaries)
				{
					weekViewDaySummary.UpdatingChanged += WeekViewDaySummary_Changed;
				}
			}
		}

		/// <summary>
		/// Finds the single DecimalTextBox in the clicked element's parent container, so a click on
		/// either the box or its rectangle resolves to the same day value. It then opens a
		/// transaction or the day view, depending on the box's Tag.
		/// </summary>
		private void DoubleClick(object sender)
		{
			if (this.isAllCompaniesView)
			{
				return;
			}
			// If the parent has no boxes or more than one, the click does nothing.
			var parent = (sender as FrameworkElement)?.Parent as FrameworkElement;
			var decimalTextBoxes = parent?.GetChildrenByType<DecimalTextBox>();
			if (decimalTextBoxes?.Count == 1)
			{
				var decimalTextBox = decimalTextBoxes[0];
				// A box whose Tag holds a date opens the day view for that date directly.
				if (decimalTextBox.Tag is DateTime)
				{
					App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, (DateTime)decimalTextBox.Tag);
				}
				else if (decimalTextBox.Tag is WeekViewDaySummary)
				{
					var weekViewDaySummary = decimalTextBox.Tag as WeekViewDaySummary;
					// Clicks are ignored while the summary is still being saved.
					if (weekViewDaySummary.IsUpdating)
					{
						return;
					}
					OpenTransaction openTransaction = null;
					// The box name prefix decides whether the click opens time or expense.
					if (decimalTextBox.Name.StartsWith("time"))
					{
						// A non-zero transaction number opens that existing transaction, carrying
						// its rejected flag.
						if (weekViewDaySummary.TimeTransactionNumber != 0)
						{
							openTransaction = new OpenTransaction(TransactionType.Time, weekViewDaySummary.TimeTransactionNumber,
																  weekViewDaySummary.TimeIsRejected, TabView.Week);
						}
						else if (weekViewDaySummary.TimeCount == 0)
						{
							// With no transaction, a new blank one opens, prefilled with the
							// project and task when both are set and otherwise with only the date.
							// When there is more than one transaction, openTransaction stays null
							// and the command decides whether it accepts null.
							if (string.IsNullOrWhiteSpace(weekViewDaySummary.ProjectId) == false
							    && string.IsNullOrWhiteSpace(weekViewDaySummary.TaskId) == false)
							{
								openTransaction = new OpenTransaction(TransactionType.Time, weekViewDaySummary.ProjectId,
																	  weekViewDaySummary.TaskId, weekViewDaySummary.Date, TabView.Week);
							}
							else
							{
								openTransaction = new OpenTransaction(TransactionType.Time, weekViewDaySummary.Date, TabView.Week);
							}
						}
					}
					else if (decimalTextBox.Name.StartsWith("expense"))
					{
						if (weekViewDaySummary.ExpenseTransactionNumber != 0)
						{
							openTransaction = new OpenTransaction(TransactionType.Expense, weekViewDaySummary.ExpenseTransactionNumber,
																  weekViewDaySummary.ExpenseIsRejected, TabView.Week);
						}
						else if (weekViewDaySummary.ExpenseCount == 0)
						{
							if (string.IsNullOrWhiteSpace(weekViewDaySummary.ProjectId) == false
							    && string.IsNullOrWhiteSpace(weekViewDaySummary.TaskId) == false)
							{
								openTransaction = new OpenTransaction(TransactionType.Expense, weekViewDaySummary.ProjectId,
																	  weekViewDaySummary.TaskId, weekViewDaySummary.Date, TabView.Week);
							}
							else
							{
								openTransaction = new OpenTransaction(TransactionType.Expense, weekViewDaySummary.Date, TabView.Week);
							}
						}
					}

					// When the command is missing or refuses, for example on a day with two time
					// entries and a command that rejects null, the day view opens instead.
					if (this.OpenTransactionCommand?.CanExecute(openTransaction) == true)
					{
						this.OpenTransactionCommand.Execute(openTransaction);
					}
					else
					{
						App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, weekViewDaySummary.Date);
					}
				}
			}
		}

		/// <summary>
		/// Opens the project lookup with the current text as its starting filter, restricted to
		/// time.
		/// </summary>
		private void LookupProjectButton_Click(object sender, RoutedEventArgs e)
		{
			Action<Project> callback = project =>
				{
					// A null project means the lookup was cancelled, and the row is left
					// unchanged.
					if (project != null)
					{
						this.ProjectId = project.ProjectId;
						this.ProjectDescription = project.ProjectDescription;
						// A new project makes the old task meaningless, so the task ID and number
						// are reset and focus moves to the task box.
						this.ClearTaskId();
						this.TaskNumber = 0;
						this.weekRowViewModel.InvalidProjectId(false);
						this.weekRowViewModel.SelectAProject(false);
						this.MoveFocus(this.taskIdTextBox);
					}
				};
			Lookup.Project(TransactionType.Time, this.projectIdTextBox.Text, callback);
		}

		private void LookupTaskButton_Click(object sender, RoutedEventArgs e)
		{
			// Tasks are looked up within the chosen project, so without a project ID the user only
			// gets a warning.
			if (string.IsNullOrWhiteSpace(this.ProjectId) == false)
			{
				Action<Task> callback = task =>
					{
						// A null task means the lookup was cancelled. Otherwise the task fields
						// are filled and any day errors raised for missing IDs are cleared.
						if (task != null)
						{
							this.TaskId = task.TaskId;
							this.TaskDescription = task.TaskDescription;
							this.TaskNumber = task.TaskNumber;
							this.weekRowViewModel.InvalidTaskId(false);
							this.weekRowViewModel.ClearTimeErrors();
							this.MoveFocus(this.taskIdTextBox, true);
						}
					};
				Lookup.Task(this.ProjectId, TransactionType.Time, this.taskIdTextBox.Text, callback);
			}
			else
			{
				MessageWindow.Show("Select a Project ID", "Warning", Images.Warning);
			}
		}

		private void ProjectIdTextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			// Recorded so that LostFocus can tell whether the user actually changed the text.
			this.oldProjectId = this.projectIdTextBox.Text;
		}

		private void ProjectIdTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// Leaving a disabled box or an unchanged box does no work and no server call.
			if (this.projectIdTextBox.IsEnabled == false || this.projectIdTextBox.Text == this.oldProjectId)
			{
				return;
			}

			// A blank project clears the project, the task and all related error flags in one
			// step.
			if (string.IsNullOrWhiteSpace(this.projectIdTextBox.Text))
			{
				this.ClearTaskId();
				this.TaskDescription = string.Empty;
				this.TaskNumber = 0;
				this.ProjectId = string.Empty;
				this.ProjectDescription = string.Empty;
				this.weekRowViewModel.InvalidProjectId(false);
				this.weekRowViewModel.InvalidTaskId(false);
				this.weekRowViewModel.SelectAProject(false);
			}
			else
			{
				Action<Project> callback = project =>
					{
						// Only a project that exists and allows time is accepted. A refused or
						// missing project is flagged invalid, and ProjectId keeps its previous
						// value while the box shows the typed text.
						if (project?.TimeAllowed == true)
						{
							this.ProjectId = project.ProjectId;
							this.ProjectDescription = project.ProjectDescription;
							this.ClearTaskId();
							this.TaskDescription = string.Empty;
							this.TaskNumber = 0;
							this.weekRowViewModel.InvalidProjectId(false);
						}
						else
						{
							this.weekRowViewModel.InvalidProjectId(true);
						}
						// In both outcomes the task is reset, because any earlier task belonged to
						// the previous project.
						this.ClearTaskId();
						this.TaskNumber = 0;
						this.TaskDescription = string.Empty;
						this.weekRowViewModel.InvalidTaskId(false);
						this.weekRowViewModel.SelectAProject(false);
					};
				App.Data.GetProject(this.projectIdTextBox.Text, callback);
			}
		}

		/// <summary>
		/// Asks for a reason code only when an existing time transaction is being changed and the
		/// current company requires one. Otherwise the save goes ahead with a null reason.
		/// </summary>
		private void SaveTransaction(WeekViewDaySummary weekViewDaySummary, DecimalTextBox decimalTextBox)
		{
			if (weekViewDaySummary.TimeTransactionNumber != 0 && App.Data.CurrentCompany.ReasonCodeRequired)
			{
				// Remembered so that focus can return to the edited box after the reason dialog
				// closes.
				this.saveFocus = decimalTextBox;
				Action<DataContracts.ReasonCode> callback = reasonCode =>
					{
						if (this.saveFocus != null)
						{
							this.MoveFocus(this.saveFocus);
						}
						if (reasonCode != null)
						{
							this.SaveTransactionContinue(weekViewDaySummary, decimalTextBox.DecimalValue, reasonCode);
						}
						else
						{
							// A cancelled reason dialog puts the box back to the saved hours, so
							// the edit is undone rather than left unsaved.
							decimalTextBox.DecimalValue = weekViewDaySummary.TimeHours;
						}
					};
				Reason.GetReason(callback);
			}
			else
			{
				this.SaveTransactionContinue(weekViewDaySummary, decimalTextBox.DecimalValue, null);
			}
		}

		/// <summary>
		/// Wraps the summary, the typed hours and the optional reason into a WeekSaveTransaction;
		/// the type is always time, since only time boxes reach this method.
		/// </summary>
		private void SaveTransactionContinue(WeekViewDaySummary weekViewDaySummary, decimal costQuantity, DataContracts.ReasonCode reasonCode)
		{
			if (weekViewDaySummary != null)
			{
				var weekSaveTransaction = new WeekSaveTransaction(TransactionType.Time, weekViewDaySummary, costQuantity, reasonCode);
				if (this.SaveTransactionCommand?.CanExecute(weekSaveTransaction) == true)
				{
					this.SaveTransactionCommand.Execute(weekSaveTransaction);
				}
			}
			else
			{
				MessageWindow.Show("decimalTextBox or weekViewDaySummary missing", "Error", Images.Alert);
			}
		}

		private void SetIsEnabled(bool isEnabled)
		{
			this.IsEnabled = isEnabled;
		}

		/// <summary>
		/// Copies the flag to each time box; expense boxes keep their own setting.
		/// </summary>
		private void SetNegativeTimeAllowed(bool negativeTimeAllowed)
		{
			foreach (var decimalTextBox in this.timeDecimalTextBoxes)
			{
				decimalTextBox.NegativeAllowed = negativeTimeAllowed;
			}
		}

		private void TaskIdTextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			// Recorded so that LostFocus can tell whether the task text actually changed.
			this.oldTaskId = this.taskIdTextBox.Text;
		}

		private void TaskIdTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// Leaving a disabled box or an unchanged box does nothing.
			if (this.taskIdTextBox.IsEnabled == false || this.taskIdTextBox.Text == this.oldTaskId)
			{
				return;
			}

			if (string.IsNullOrWhiteSpace(this.taskIdTextBox.Text))
			{
				this.ClearTaskId();
				this.TaskDescription = string.Empty;
				this.TaskNumber = 0;
				this.weekRowViewModel.InvalidTaskId(false);
				this.weekRowViewModel.SelectAProject(false);
			}
			else if (string.IsNullOrWhiteSpace(this.ProjectId))
			{
				// A task typed without a project is not looked up; the view model shows a
				// select-a-project error instead.
				this.weekRowViewModel.SelectAProject(true);
			}
			else
			{
				Action<Task> callback = task =>
					{
						// Only a task that exists and allows time is accepted; otherwise the box
						// is flagged invalid and the row keeps its previous task.
						if (task?.TimeAllowed == true)
						{
							this.TaskId = task.TaskId;
							this.TaskDescription = task.TaskDescription;
							this.TaskNumber = task.TaskNumber;
							this.weekRowViewModel.InvalidTaskId(false);
							this.weekRowViewModel.ClearTimeErrors();
						}
						else
						{
							this.weekRowViewModel.InvalidTaskId(true);
						}
					};
				App.Data.GetTask(this.ProjectId, this.taskIdTextBox.Text, callback);
			}
		}

		/// <summary>
		/// Handles an edited time box. New rows need a project and task first. A change from
		/// non-zero hours to zero is treated as a delete and confirmed, and any other change is
		/// saved through SaveTransaction.
		/// </summary>
		private void Time_ValueChanged(object sender, DecimalTextBoxValueChangedEventArgs e)
		{
			// Clearing the field first keeps a callback from an earlier dialog from moving focus
			// to a box it no longer owns.
			this.saveFocus = null;
			var decimalTextBox = sender as DecimalTextBox;
			if (decimalTextBox != null)
			{
				var weekViewDaySummary = decimalTextBox.Tag as WeekViewDaySummary;
				if (weekViewDaySummary != null)
				{
					if (this.IsNewRow)
					{
						// On a new row without both IDs, the entry is reset to 0 and that day's
						// error flag is raised, picked by the box name; nothing is saved.
						if (string.IsNullOrWhiteSpace(weekViewDaySummary.ProjectId)
						 || string.IsNullOrWhiteSpace(weekViewDaySummary.TaskId))
						{
							decimalTextBox.DecimalValue = 0;
							switch (decimalTextBox.Name)
							{
								case "time0TextBox":
									this.weekRowViewModel.Time0Error(true);
									break;
								case "time1TextBox":
									this.weekRowViewModel.Time1Error(true);
									break;
								case "time2TextBox":
									this.weekRowViewModel.Time2Error(true);
									break;
								case "time3TextBox":
									this.weekRowViewModel.Time3Error(true);
									break;
								case "time4TextBox":
									this.weekRowViewModel.Time4Error(true);
									break;
								case "time5TextBox":
									this.weekRowViewModel.Time5Error(true);
									break;
								case "time6TextBox":
									this.weekRowViewModel.Time6Error(true);
									break;
							}

							return;
						}

						// Once hours are accepted on a new row, the project and task are locked so
						// that the day summaries keep consistent IDs.
						this.projectIdTextBox.IsEnabled = false;
						this.taskIdTextBox.IsEnabled = false;
					}
					// For example, a box that showed 8.00 and is cleared to 0 becomes a delete
					// request, while 8.00 changed to 6.00 goes straight to saving.
					if (weekViewDaySummary.TimeHours != 0 && decimalTextBox.DecimalValue == 0)
					{
						if (weekViewDaySummary.TimeTransactionNumber == 0)
						{
							// A delete needs an existing transaction number, so without one only
							// an error is shown.
							MessageWindow.Show("missing transaction number", "Error", Images.Alert);
						}
						else
						{
							this.saveFocus = decimalTextBox;
							Action<object> callback = returnValue =>
								{
									if (this.saveFocus != null)
									{
										this.MoveFocus(this.saveFocus);
									}
									// Each dialog button carries its own TimeValueChange. Cancel
									// puts back the saved hours; Delete saves the zero value,
									// which passes through the reason-code check.
									var timeValueChange = returnValue as TimeValueChange;
									if (timeValueChange != null)
									{
										if (timeValueChange.Cancel)
										{
											timeValueChange.DecimalTextBox.DecimalValue = timeValueChange.WeekViewDaySummary.TimeHours;
										}
										else
										{
											this.SaveTransaction(timeValueChange.WeekViewDaySummary, timeValueChange.DecimalTextBox);
										}
									}
									else
									{
										MessageWindow.Show("timeValueChange is null or invalid", "Error", Images.Alert);
									}
								};
							MessageWindow.Show("Are you sure you want to delete this transaction", "Confirm", Images.Question, callback, new MessageWindowItem("Delete", new TimeValueChange(false, decimalTextBox, weekViewDaySummary)),
											   new MessageWindowItem("Cancel", new TimeValueChange(true, decimalTextBox, weekViewDaySummary)));
						}
					}
					else
					{
						// Covers every other edit, such as 0 to 4 or 8 to 6, as well as any change
						// on a summary with no previous hours.
						this.SaveTransaction(weekViewDaySummary, decimalTextBox);
					}
				}
			}
		}

		/// <summary>
		/// Carries the edited box, its summary and the user's decision through the confirmation
		/// dialog to its callback.
		/// </summary>
		private class TimeValueChange
		{
			#region Constructors

			public TimeValueChange(bool cancel, DecimalTextBox decimalTextBox, WeekViewDaySummary weekViewDaySummary)
			{
				this.Cancel = cancel;
				this.DecimalTextBox = decimalTextBox;
				this.WeekViewDaySummary = weekViewDaySummary;
			}

			#endregion

			#region Public properties

			public bool Cancel { get; private set; }

			public DecimalTextBox DecimalTextBox { get; private set; }

			public WeekViewDaySummary WeekViewDaySummary { get; private set; }

			#endregion
		}

		/// <summary>
		/// Redraws all seven days from DaySummaries and the closed-day flags, then refreshes the
		/// totals and the ID boxes. New rows get only closed-period handling, while existing rows
		/// run through a priority chain of states for expense and time.
		/// </summary>
		private void UpdateDayFields()
		{
			decimal timeTotal = 0;
			decimal expenseTotal = 0;
			var hasData = false;
			for (var day = 0; day < 7; day++)
			{
				// Day i is WeekBegin's date plus i days.
				var date = this.WeekBegin.Date.AddDays(day).Date;
				var weekViewDaySummary = this.DaySummaries?.FirstOrDefault(s => s.Date.Equals(date));
				bool? expenseClosed = this.ExpenseClosed?.Count == 7
										  ? this.ExpenseClosed[day]
										  : new bool?();
				bool? timeClosed = this.TimeClosed?.Count == 7
									   ? this.TimeClosed[day]
									   : new bool?();
				// A day with no matching summary keeps whatever value, Tag and styling its boxes
				// already had, and adds nothing to the totals.
				if (weekViewDaySummary != null)
				{
					this.expenseDecimalTextBoxes[day].DecimalValue = weekViewDaySummary.ExpenseAmount;
					// With a single transaction or none, the format "#,0.00;;''" shows zero as
					// blank and 1234.5 as 1,234.50. With more than one, "#,0.00" shows zero
					// explicitly as 0.00.
					this.expenseDecimalTextBoxes[day].DisplayFormat = weekViewDaySummary.ExpenseCount > 1 ? @"#,0.00" : @"#,0.00;;''";
					// The Tag links the box back to its summary for double-clicks, saves and
					// updating notifications.
					this.expenseDecimalTextBoxes[day].Tag = weekViewDaySummary;
					this.timeDecimalTextBoxes[day].DecimalValue = weekViewDaySummary.TimeHours;
					this.timeDecimalTextBoxes[day].DisplayFormat = weekViewDaySummary.TimeCount > 1 ? @"#,0.00" : @"#,0.00;;''";
					this.timeDecimalTextBoxes[day].Tag = weekViewDaySummary;

					if (IsNewRow)
					{
						// On new rows a closed expense period only gets a tooltip; only time boxes
						// are disabled by a closed period.
						if (expenseClosed == true)
						{
							ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day], PeriodIsClosedMessage);
							ToolTipService.SetToolTip(this.expenseRectangles[day], PeriodIsClosedMessage);
						}
						else
						{
							ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day], null);
							ToolTipService.SetToolTip(this.expenseRectangles[day], null);
						}

						if (timeClosed == true)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day], PeriodIsClosedMessage);
							ToolTipService.SetToolTip(this.timeRectangles[day], PeriodIsClosedMessage);
						}
						else
						{
							this.timeDecimalTextBoxes[day].IsEnabled = true;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day], null);
							ToolTipService.SetToolTip(this.timeRectangles[day], null);
						}
					}
					else
					{
						// Only existing rows can set hasData, so new rows always show their ID
						// boxes in light blue.
						if (weekViewDaySummary.ExpenseCount > 0 || weekViewDaySummary.TimeCount > 0)
						{
							hasData = true;
						}

						// The first matching state wins. For example, two expense entries that are
						// also rejected show the more-than-one message, not the rejected one. All
						// the special states show red text.
						if (this.isAllCompaniesView == false)
						{
							if (weekViewDaySummary.ExpenseCount > 1)
							{
								this.expenseDecimalTextBoxes[day].Foreground = RedColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day],
														  string.Format("{0}  {1}", MoreThanOneTransactionMessage, DoubleClickForDayViewMessage));
								ToolTipService.SetToolTip(this.expenseRectangles[day],
														  string.Format("{0}  {1}", MoreThanOneTransactionMessage, DoubleClickForDayViewMessage));
							}
							else if (weekViewDaySummary.ExpenseIsRejected)
							{
								this.expenseDecimalTextBoxes[day].Foreground = RedColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day],
														  string.Format("{0}  {1}", TransactionIsRejectedMessage, DoubleClickForRejectionsViewMessage));
								ToolTipService.SetToolTip(this.expenseRectangles[day],
														  string.Format("{0}  {1}", TransactionIsRejectedMessage, DoubleClickForRejectionsViewMessage));
							}
							else if (weekViewDaySummary.ExpenseCount == 1 && weekViewDaySummary.ExpenseIsOpen == false)
							{
								this.expenseDecimalTextBoxes[day].Foreground = RedColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day],
														  string.Format("{0}  {1}", TransactionIsClosedMessage, DoubleClickForTransactionViewMessage));
								ToolTipService.SetToolTip(this.expenseRectangles[day],
														  string.Format("{0}  {1}", TransactionIsClosedMessage, DoubleClickForTransactionViewMessage));
							}
							else if (expenseClosed == true && weekViewDaySummary.ExpenseCount == 1)
							{
								this.expenseDecimalTextBoxes[day].Foreground = RedColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day],
														  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForTransactionViewMessage));
								ToolTipService.SetToolTip(this.expenseRectangles[day],
														  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForTransactionViewMessage));
							}
							else if (expenseClosed == true)
							{
								this.expenseDecimalTextBoxes[day].Foreground = RedColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day],
														  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForDayViewMessage));
								ToolTipService.SetToolTip(this.expenseRectangles[day],
														  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForDayViewMessage));
							}
							else if (weekViewDaySummary.ExpenseCount == 1)
							{
								this.expenseDecimalTextBoxes[day].Foreground = BlackColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day], DoubleClickForTransactionViewMessage);
								ToolTipService.SetToolTip(this.expenseRectangles[day], DoubleClickForTransactionViewMessage);
							}
							else
							{
								this.expenseDecimalTextBoxes[day].Foreground = BlackColorBrush;
								ToolTipService.SetToolTip(this.expenseDecimalTextBoxes[day], null);
								ToolTipService.SetToolTip(this.expenseRectangles[day], null);
							}
						}

						// Same first-match order for time, with extra top checks. All-companies
						// view and the system-wide time switch disable every box before any
						// per-day state is looked at; the all-companies case also leaves the
						// colour and tooltip unchanged.
						if (this.isAllCompaniesView)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
						}
						else if (App.Data.SystemSettings.DisableTime)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
						}
						else if (weekViewDaySummary.TimeCount > 1)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day],
													  string.Format("{0}  {1}", MoreThanOneTransactionMessage, DoubleClickForDayViewMessage));
							ToolTipService.SetToolTip(this.timeRectangles[day],
													  string.Format("{0}  {1}", MoreThanOneTransactionMessage, DoubleClickForDayViewMessage));
						}
						else if (weekViewDaySummary.TimeIsRejected)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day],
													  string.Format("{0}  {1}", TransactionIsRejectedMessage, DoubleClickForRejectionsViewMessage));
							ToolTipService.SetToolTip(this.timeRectangles[day],
													  string.Format("{0}  {1}", TransactionIsRejectedMessage, DoubleClickForRejectionsViewMessage));
						}
						else if (weekViewDaySummary.TimeCount == 1 && weekViewDaySummary.TimeIsOpen == false)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day],
													  string.Format("{0}  {1}", TransactionIsClosedMessage, DoubleClickForTransactionViewMessage));
							ToolTipService.SetToolTip(this.timeRectangles[day],
													  string.Format("{0}  {1}", TransactionIsClosedMessage, DoubleClickForTransactionViewMessage));
						}
						else if (timeClosed == true && weekViewDaySummary.TimeCount == 1)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day],
													  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForTransactionViewMessage));
							ToolTipService.SetToolTip(this.timeRectangles[day],
													  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForTransactionViewMessage));
						}
						else if (timeClosed == true)
						{
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day],
													  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForDayViewMessage));
							ToolTipService.SetToolTip(this.timeRectangles[day],
													  string.Format("{0}  {1}", PeriodIsClosedMessage, DoubleClickForDayViewMessage));
						}
						else if (weekViewDaySummary.TimeCount == 0 && this.AllowNewTransaction == false)
						{
							// A day with no time transaction cannot start one when new
							// transactions are not allowed.
							this.timeDecimalTextBoxes[day].IsEnabled = false;
							this.timeDecimalTextBoxes[day].Foreground = RedColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day], NewTransactionsNotAllowed);
							ToolTipService.SetToolTip(this.timeRectangles[day], NewTransactionsNotAllowed);
						}
						else
						{
							// Only this last case leaves an existing row's time box editable with
							// black text and no tooltip.
							this.timeDecimalTextBoxes[day].IsEnabled = true;
							this.timeDecimalTextBoxes[day].Foreground = BlackColorBrush;
							ToolTipService.SetToolTip(this.timeDecimalTextBoxes[day], null);
							ToolTipService.SetToolTip(this.timeRectangles[day], null);
						}
					}

					// Totals add up only the days that matched a summary in this week.
					timeTotal += weekViewDaySummary.TimeHours;
					expenseTotal += weekViewDaySummary.ExpenseAmount;
				}
			}
			this.expenseTotalTextBox.DecimalValue = expenseTotal;
			this.timeTotalTextBox.DecimalValue = timeTotal;

			this.projectIdTextBox.Foreground = hasData ? BlackColorBrush : LightBlueColorBrush;
			// Project and task can be edited, and the lookup buttons are shown, only while the row
			// is new.
			this.projectIdTextBox.IsEnabled = this.IsNewRow;
			this.projectLookupButton.Visibility = this.IsNewRow ? Visibility.Visible : Visibility.Collapsed;

			this.taskIdTextBox.Foreground = hasData ? BlackColorBrush : LightBlueColorBrush;
			this.taskIdTextBox.IsEnabled = this.IsNewRow;
			this.taskLookupButton.Visibility = this.IsNewRow ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Recomputes the totals and ID colours from every summary in the collection, including any
		/// dated outside this week. It is reached only from summary events, which are subscribed
		/// only from a non-null DaySummaries.
		/// </summary>
		private void UpdateTotals()
		{
			decimal timeTotal = 0;
			decimal expenseTotal = 0;
			var hasData = false;
			foreach (var weekViewDaySummary in this.DaySummaries)
			{
				timeTotal += weekViewDaySummary.TimeHours;
				expenseTotal += weekViewDaySummary.ExpenseAmount;
				if (weekViewDaySummary.ExpenseCount > 0 || weekViewDaySummary.TimeCount > 0)
				{
					hasData = true;
				}
			}
			this.expenseTotalTextBox.DecimalValue = expenseTotal;
			this.timeTotalTextBox.DecimalValue = timeTotal;

			this.projectIdTextBox.Foreground = hasData ? BlackColorBrush : LightBlueColorBrush;
			this.taskIdTextBox.Foreground = hasData ? BlackColorBrush : LightBlueColorBrush;
		}

		private void Value_DoubleClick(object sender, MouseButtonEventArgs e)
		{
			this.DoubleClick(sender);
		}

		private void ValueTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A second click within the double-click interval counts as a double-click.
			if (e.ClickCount == 2)
			{
				this.DoubleClick(sender);
			}
		}

		private void WeekRowControl_Unloaded(object sender, RoutedEventArgs e)
		{
		}

		private void WeekViewDaySummary_Changed(object sender, EventArgs e)
		{
			// Raised when a summary starts or ends an update, typically around a save.
			var weekViewDaySummary = sender as WeekViewDaySummary;
			if (weekViewDaySummary != null)
			{
				// Finds the time box whose Tag is this exact summary instance; expense boxes are
				// not refreshed here.
				var decimalTextBoxes = this.timeDecimalTextBoxes.Where(d => d.Tag == weekViewDaySummary);
				var decimalTextBox = decimalTextBoxes.FirstOrDefault();
				if (decimalTextBox != null)
				{
					decimalTextBox.DecimalValue = weekViewDaySummary.TimeHours;
					// While updating, the box is locked and shows the pending hours in red
					// italics, with zero shown as 0.00 rather than blank. Afterwards it returns to
					// normal styling.
					decimalTextBox.DisplayFormat = weekViewDaySummary.IsUpdating ? @"#,0.00" : @"#,0.00;;''";
					decimalTextBox.FontStyle = weekViewDaySummary.IsUpdating ? FontStyles.Italic : FontStyles.Normal;
					decimalTextBox.Foreground = weekViewDaySummary.IsUpdating ? RedColorBrush : BlackColorBrush;
					decimalTextBox.IsEnabled = weekViewDaySummary.IsUpdating == false;
				}
				// The first finished save turns a new row into an ordinary one, which redraws the
				// day fields and raises NewRowCommitted.
				if (this.IsNewRow && weekViewDaySummary.IsUpdating == false)
				{
					this.IsNewRow = false;
				}
			}
			// Runs for every notification, whether or not a tagged time box was found.
			this.UpdateTotals();
		}

		#endregion
	}
}
