/*
 * Shows one reason message as a grid row. Setting ReasonMessage fills the date, action and note
 * text blocks. It then styles the reason code as a link when the message points to a transaction,
 * and fills the author and reason code text. DisplayBy decides whether the row shows names and
 * descriptions with ids in the tooltips, or the reverse. RowNumber picks the alternating
 * background. Clicking the reason code wraps the message in an OpenTransaction for the Rejections
 * tab and runs OpenTransactionCommand if the command allows it.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    [TemplateVisualState(Name = "Focused", GroupName = "FocusedStates")]
    public partial class ReasonMessageRowControl : UserControl
    {
        // STATIC METHODS & EVENT HANDLERS

        #region DependencyProperty.Register

        public static readonly DependencyProperty DisplayByProperty =
            DependencyProperty.Register(
                "DisplayBy",
                typeof(DisplayBy),
                typeof(ReasonMessageRowControl),
                new PropertyMetadata(OnDisplayByChanged));

        /// <summary>
        /// The command is only read when the reason code is clicked, so its change callback has
        /// nothing to do.
        /// </summary>
        public static readonly DependencyProperty OpenTransactionCommandProperty =
            DependencyProperty.Register(
                "OpenTransactionCommand",
                typeof(DelegateCommand<OpenTransaction>),
                typeof(ReasonMessageRowControl),
                new PropertyMetadata(OnOpenTransactionCommandChanged));

        public static readonly DependencyProperty ReasonMessageProperty =
            DependencyProperty.Register(
                "ReasonMessage",
                typeof(ReasonMessage),
                typeof(ReasonMessageRowControl),
                new PropertyMetadata(OnReasonMessageChanged));

        public static readonly DependencyProperty RowNumberProperty =
            DependencyProperty.Register(
                "RowNumber",
                typeof(int),
                typeof(ReasonMessageRowControl),
                new PropertyMetadata(OnRowNumberChanged));

        #endregion

        /// <summary>
        /// Applied to the reason code text block in UpdateReasonCode to make it look like a
        /// hyperlink.
        /// </summary>
        private static readonly SolidColorBrush LinkColor = AppResources.BlueSolidColorBrush;

        private static readonly SolidColorBrush AlternateBackgroundColor = AppResources.AlternateRowBackgroundSolidColorBrush;

        /// <summary>
        /// Re-renders the author and reason code text. UpdateDisplayedBy does nothing while
        /// ReasonMessage is still null, so the order in which DisplayBy and ReasonMessage are bound
        /// does not matter.
        /// </summary>
        private static void OnDisplayByChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ReasonMessageRowControl)?.UpdateDisplayedBy();
        }

        private static void OnOpenTransactionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnReasonMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReasonMessageRowControl sender = d as ReasonMessageRowControl;

            if (sender != null)
            {
                // A null new value fails the check below, so the row keeps whatever text it showed
                // before.
                ReasonMessage newReasonMessage = e.NewValue as ReasonMessage;

                if (newReasonMessage != null)
                {
                    // "g" gives short date plus short time for the cell. The tooltip set below
                    // uses "F" (full date, long time), so hovering shows the complete timestamp.
                    sender.reasonMessageDateTimeTextBlock.Text = string.Format("{0:g}", newReasonMessage.ReasonMessageDateTime);
                    sender.reasonActionTextBlock.Text = string.Format("{0}", newReasonMessage.ReasonAction);
                    sender.reasonNoteTextBlock.Text = newReasonMessage.ReasonNote;
                    // Inside the change callback GetValue already returns the new message, so
                    // UpdateReasonCode and the UpdateDisplayedBy it calls read the new values.
                    sender.UpdateReasonCode();

                    ToolTipService.SetToolTip(sender.reasonMessageDateTimeTextBlock, string.Format("{0:F}", newReasonMessage.ReasonMessageDateTime));
                }
            }
        }

        /// <summary>
        /// The callback only fires when the value changes, so a row left at the default 0 never
        /// gets here; the constructor's white background covers that case.
        /// </summary>
        private static void OnRowNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReasonMessageRowControl sender = d as ReasonMessageRowControl;

            // Styling even-odd rows
            if (sender.RowNumber % 2 == 0)
            {
                sender.layoutRoot.Background = new SolidColorBrush(Colors.White);
            }
            else
            {
                sender.layoutRoot.Background = AlternateBackgroundColor;
            }
        }



        private void ReasonCodeTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A null ReasonMessage makes the lifted comparison false, so nothing happens; only
            // messages that respond to a positive message number open a transaction.
            if (ReasonMessage?.RespondToMessageNumber > 0)
            {
                // The Rejections tab is passed as the view that the transaction is opened from.
                OpenTransaction openTransaction = new OpenTransaction(ReasonMessage, TabView.Rejections);

                // A null command is treated as unable to execute.
                if (OpenTransactionCommand?.CanExecute(openTransaction) ?? false)
                {
                    OpenTransactionCommand.Execute(openTransaction);
                }
            }
        }

        #region Constructors

        public ReasonMessageRowControl()
        {
            InitializeComponent();
            layoutRoot.Background = new SolidColorBrush(Colors.White);

            // In design mode the click handler is not attached.
            if (!App.IsInDesignMode)
            {
                reasonCodeTextBlock.MouseLeftButtonUp += ReasonCodeTextBlock_MouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Setting RowNumber here raises OnRowNumberChanged for any value other than 0.
        /// </summary>
        public ReasonMessageRowControl(int rowNumber)
            : this()
        {
            RowNumber = rowNumber;
        }

        #endregion

        #region Instance Properties

        public DisplayBy DisplayBy
        {
            get { return (DisplayBy)GetValue(DisplayByProperty); }
            set { SetValue(DisplayByProperty, value); }
        }

        public DelegateCommand<OpenTransaction> OpenTransactionCommand
        {
            get { return (DelegateCommand<OpenTransaction>)GetValue(OpenTransactionCommandProperty); }
            set { SetValue(OpenTransactionCommandProperty, value); }
        }

        public ReasonMessage ReasonMessage
        {
            get { return (ReasonMessage)GetValue(ReasonMessageProperty); }
            set { SetValue(ReasonMessageProperty, value); }
        }

        public int RowNumber
        {
            get { return (int)GetValue(RowNumberProperty); }
            set { SetValue(RowNumberProperty, value); }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Builds two tooltip suffixes first, then assigns the visible text and tooltips for the
        /// author and reason code according to DisplayBy.
        /// </summary>
        private void UpdateDisplayedBy()
        {
            if (ReasonMessage != null)
            {
                string openTransactionTip, userTypeTip;

                // GP and PC users get a label after the author tooltip; any other user type gets
                // an empty suffix.
                switch (ReasonMessage.AuthorUserType)
                {
                    case UserType.GP:
                        userTypeTip = "(GP User)";
                        break;

                    case UserType.PC:
                        userTypeTip = "(Project Cost User)";
                        break;

                    default:
                        userTypeTip = string.Empty;
                        break;
                }

                // The click hint names the transaction type by its enum name in lower case, on a
                // new tooltip line.
                if (ReasonMessage.RespondToMessageNumber != 0 && ReasonMessage.TransactionType != TransactionType.None)
                {
                    // Only show this info if the ReasonMessage refers to a transaction
                    openTransactionTip = string.Format("\nClick to open {0} transaction to view or edit", ReasonMessage.TransactionType.ToString().ToLowerInvariant());
                }
                else
                {
                    openTransactionTip = string.Empty;
                }

                // Description mode shows the author name and code description, with ids in the
                // tooltips. Any other DisplayBy value shows the ids, with name and description in
                // the tooltips.
                switch (DisplayBy)
                {
                    case global::IxsaRen.ProjectCost.WebSuite.Client.DisplayBy.Description:
                        authorUserTextBlock.Text = ReasonMessage.AuthorUserName;
                        reasonCodeTextBlock.Text = ReasonMessage.ReasonCodeDescription;

                        ToolTipService.SetToolTip(authorUserTextBlock, string.Format("{0} {1}", ReasonMessage.AuthorUserId, userTypeTip));
                        ToolTipService.SetToolTip(reasonCodeTextBlock, string.Format("{0}{1}", ReasonMessage.ReasonCodeId, openTransactionTip));
                        break;

                    default:
                        authorUserTextBlock.Text = ReasonMessage.AuthorUserId;
                        reasonCodeTextBlock.Text = ReasonMessage.ReasonCodeId;

                        ToolTipService.SetToolTip(authorUserTextBlock, string.Format("{0} {1}", ReasonMessage.AuthorUserName, userTypeTip));
                        ToolTipService.SetToolTip(reasonCodeTextBlock, string.Format("{0}{1}", ReasonMessage.ReasonCodeDescription, openTransactionTip));
                        break;
                }
            }
        }

        /// <summary>
        /// Called only from OnReasonMessageChanged after its null check, so ReasonMessage is
        /// non-null here. Link styling requires a responded-to message, a transaction type other
        /// than None, and both a non-blank code id and a non-blank description.
        /// </summary>
        private void UpdateReasonCode()
        {
            // Only style transaction references as links (show them as hyperlinks)
            if (ReasonMessage.RespondToMessageNumber != 0 &&
                    ReasonMessage.TransactionType != TransactionType.None &&
                    !string.IsNullOrWhiteSpace(ReasonMessage.ReasonCodeId) &&
                    !string.IsNullOrWhiteSpace(ReasonMessage.ReasonCodeDescription))
            {
                reasonCodeTextBlock.TextDecorations = TextDecorations.Underline;
                reasonCodeTextBlock.Foreground = LinkColor;
                reasonCodeTextBlock.Cursor = Cursors.Hand;
            }

            UpdateDisplayedBy();
        }

        #endregion
    }
}
