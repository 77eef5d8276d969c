/*
 * A user control that shows one transaction's detail for approval, backed by a
 * TransactionDetailViewModel that Startup builds once App.Data raises Initialized. Setting
 * TransactionView clears the data context and disables the layout, then, through the dispatcher,
 * hands the new transaction to the view model and enables editing according to its Editable flag.
 * View-model events drive the rest: error and property changes recolor the pay and billing
 * approval borders when a specific error message is present, and MoveFocus saves or restores
 * keyboard focus. An alert icon opens and closes a popup, which also closes on any focus change in
 * the root visual, and every subscription is removed when the main view is disposed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Client.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public partial class TransactionDetail : UserControl
    {
        /// <summary>
        /// Defaults to true, but the constructor sets it to false; the change callback copies each
        /// new value onto layoutRoot.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled",
            typeof(bool),
            typeof(TransactionDetail),
            new PropertyMetadata(true, OnIsEnabledChanged));
        /// <summary>
        /// Has no default value; its change callback applies the transaction to the view model only
        /// once Startup has created one.
        /// </summary>
        public static readonly DependencyProperty TransactionViewProperty = DependencyProperty.Register("TransactionView",
            typeof(TransactionViewModel),
            typeof(TransactionDetail),
            new PropertyMetadata(OnTransactionViewChanged));
        /// <summary>
        /// Read only when Startup constructs the view model, so a later change does not rebuild
        /// that view model.
        /// </summary>
        public static readonly DependencyProperty ViewTypeProperty = DependencyProperty.Register("ViewType",
            typeof(ViewType),
            typeof(TransactionDetail),
            new PropertyMetadata(OnViewTypeChanged));

        /// <summary>
        /// Null until Startup runs and again after the main view is disposed;
        /// OnTransactionViewChanged and App_ViewDisposed check for this.
        /// </summary>
        private TransactionDetailViewModel transactionDetailViewModel;

        /// <summary>
        /// Holds the control captured by a save request in DetailViewModel_MoveFocus until a
        /// restore request refocuses it.
        /// </summary>
        private Control savedFocus;

        /// <summary>
        /// The three brushes are reused by UpdateChangeApprovalStateRequired to switch the approval
        /// borders between required and normal states.
        /// </summary>
        private SolidColorBrush graySolidColorBrush = new SolidColorBrush(Colors.Gray);
        private SolidColorBrush redSolidColorBrush = new SolidColorBrush(Color.FromArgb(255, 192, 0, 0));
        private SolidColorBrush transparentSolidColorBrush = new SolidColorBrush(Colors.Transparent);

        public TransactionDetail()
        {
            InitializeComponent();

            // The control stays disabled until a transaction has been applied and reported as
            // editable.
            IsEnabled = false;

            // The App data, view and root-visual events are only hooked outside the designer.
            if (!App.IsInDesignMode)
            {
                scrollViewerGrid.MouseLeftButtonDown += new MouseButtonEventHandler(ScrollViewerGrid_MouseLeftButtonDown);

                alertImage.MouseEnter += new MouseEventHandler(AlertImage_MouseEnter);
                alertImage.MouseLeave += new MouseEventHandler(AlertImage_MouseLeave);
                alertImage.MouseLeftButtonUp += new MouseButtonEventHandler(AlertImage_MouseLeftButtonUp);

                App.Data.Initialized += new EventHandler<EventArgs>(Data_Initialized);
                App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);

                // Both focus events share one handler, so any focus move inside the root visual
                // closes an open alert popup.
                App.Current.RootVisual.GotFocus += new RoutedEventHandler(RootVisual_FocusChanged);
                App.Current.RootVisual.LostFocus += new RoutedEventHandler(RootVisual_FocusChanged);
            }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public TransactionViewModel TransactionView
        {
            get { return (TransactionViewModel)GetValue(TransactionViewProperty); }
            set { SetValue(TransactionViewProperty, value); }
        }

        public ViewType ViewType
        {
            get { return (ViewType)GetValue(ViewTypeProperty); }
            set { SetValue(ViewTypeProperty, value); }
        }

        /// <summary>
        /// Called from Data_Initialized; a transaction bound before this point was skipped by
        /// OnTransactionViewChanged and is applied here instead.
        /// </summary>
        public void Startup()
        {
            transactionDetailViewModel = new TransactionDetailViewModel(ViewType);
            transactionDetailViewModel.MoveFocus += new EventHandler<MoveFocusEventArgs>(DetailViewModel_MoveFocus);
            transactionDetailViewModel.PropertyChanged += new PropertyChangedEventHandler(DetailViewModel_PropertyChanged);
            transactionDetailViewModel.ErrorsChanged += new EventHandler<DataErrorsChangedEventArgs>(DetailViewModel_ErrorsChanged);

            layoutRoot.DataContext = transactionDetailViewModel;

            if (TransactionView != null)
            {
                transactionDetailViewModel.Transaction = TransactionView;
            }
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TransactionDetail transactionDetail = d as TransactionDetail;

            if (transactionDetail != null)
            {
                transactionDetail.layoutRoot.IsEnabled = (bool)e.NewValue;
            }
        }

        private static void OnTransactionViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TransactionDetail transactionDetail = d as TransactionDetail;

            if (transactionDetail != null)
            {
                // The old context is cleared and the control disabled at once, so the previous
                // transaction cannot be edited while the new one is pending.
                transactionDetail.layoutRoot.DataContext = null;
                transactionDetail.IsEnabled = false;

                // Before Startup the value only stays in the dependency property, where Startup
                // later reads it.
                if (transactionDetail.transactionDetailViewModel == null)
                {
                    return;
                }
                
                // Runs later on the dispatcher with the captured new value, so the swap happens
                // after the current property change has finished.
                Action action = delegate
                {
                    transactionDetail.transactionDetailViewModel.Transaction = (TransactionViewModel)e.NewValue;
                    transactionDetail.layoutRoot.DataContext = transactionDetail.transactionDetailViewModel;
                    transactionDetail.IsEnabled = transactionDetail.transactionDetailViewModel.Editable;
                };

                transactionDetail.Dispatcher.BeginInvoke(action);
            }
        }

        private static void OnViewTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TransactionDetail transactionDetail = d as TransactionDetail;

            if (transactionDetail != null)
            {
                transactionDetail.ViewType = (ViewType)e.NewValue;
            }
        }

        private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
        {
            // The ItemsSource of alertPopupItems is rebound before each opening so the popup lists
            // current content.
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
            alertPopupOpen.Begin();
        }

        private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
        {
            alertPopupClose.Begin();
        }

        /// <summary>
        /// A click toggles the popup: it closes when open and otherwise rebinds its items and
        /// opens.
        /// </summary>
        private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
            }
            else
            {
                alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
                alertPopupOpen.Begin();
            }
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the main view detaches the control; disposal of any other view is
            // ignored.
            if (e.View == View.Main)
            {
                App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
                App.Data.Initialized -= new EventHandler<EventArgs>(Data_Initialized);

                App.Current.RootVisual.GotFocus -= new RoutedEventHandler(RootVisual_FocusChanged);
                App.Current.RootVisual.LostFocus -= new RoutedEventHandler(RootVisual_FocusChanged);

                scrollViewerGrid.MouseLeftButtonDown -= new MouseButtonEventHandler(ScrollViewerGrid_MouseLeftButtonDown);

                alertImage.MouseEnter -= new MouseEventHandler(AlertImage_MouseEnter);
                alertImage.MouseLeave -= new MouseEventHandler(AlertImage_MouseLeave);
                alertImage.MouseLeftButtonUp -= new MouseButtonEventHandler(AlertImage_MouseLeftButtonUp);

                // The view-model handlers are only removed if Startup created a view model.
                if (transactionDetailViewModel != null)
                {
                    transactionDetailViewModel.MoveFocus -= new EventHandler<MoveFocusEventArgs>(DetailViewModel_MoveFocus);
                    transactionDetailViewModel.PropertyChanged -= new PropertyChangedEventHandler(DetailViewModel_PropertyChanged);
                    transactionDetailViewModel.ErrorsChanged -= new EventHandler<DataErrorsChangedEventArgs>(DetailViewModel_ErrorsChanged);
                }
                // From now on TransactionView changes return early until Startup runs again and
                // builds a new view model.
                transactionDetailViewModel = null;
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        private void DetailViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            UpdateChangeApprovalStateRequired();
        }

        private void DetailViewModel_MoveFocus(object sender, MoveFocusEventArgs e)
        {
            // SaveFocus is checked before RestoreFocus; a request with neither flag set throws an
            // ArgumentException naming e.PropertyName.
            if (e.SaveFocus)
            {
                // If the focused element is not a Control, savedFocus becomes null and a later
                // restore does nothing.
                savedFocus = FocusManager.GetFocusedElement() as Control;
            }
            else if (e.RestoreFocus)
            {
                if (savedFocus != null)
                {
                    savedFocus.Focus();
                    // Clearing the field makes each saved focus restorable only once.
                    savedFocus = null;
                }
            }
            else
            {
                string propertyName = e.PropertyName;

                throw new ArgumentException(string.Format("Invalid Property Name: {0}", propertyName));
            }
        }

        private void DetailViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null, empty or whitespace name signals that all properties changed, so the
            // approval borders are refreshed.
            if (string.IsNullOrWhiteSpace(e.PropertyName))
            {
                UpdateChangeApprovalStateRequired();
            }

            // Editable is synced onto IsEnabled both for a full refresh and for a change of
            // Editable alone.
            if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("Editable"))
            {
                IsEnabled = transactionDetailViewModel.Editable;
            }
        }

        private void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
        {
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
            }
        }

        private void ScrollViewerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled keeps it from bubbling past the scroll viewer grid.
            e.Handled = true;
        }

        private void UpdateChangeApprovalStateRequired()
        {
            // GetErrors(null) returns the view model's object-level errors; the borders turn red
            // only when those errors contain this exact message text.
            if (transactionDetailViewModel.GetErrors(null).Cast<object>().Contains("Approve, Un-Approve, Reject or Exclude required"))
            {
                // Both border pairs turn red and the outer borders get the same message as a
                // tooltip.
                payApprovalControlBorder1.BorderBrush = redSolidColorBrush;
                payApprovalControlBorder2.BorderBrush = redSolidColorBrush;

                billingApprovalControlBorder1.BorderBrush = redSolidColorBrush;
                billingApprovalControlBorder2.BorderBrush = redSolidColorBrush;

                ToolTipService.SetToolTip(payApprovalControlBorder1, "Approve, Un-Approve, Reject or Exclude required");
                ToolTipService.SetToolTip(billingApprovalControlBorder1, "Approve, Un-Approve, Reject or Exclude required");
            }
            else
            {
                // In the normal state the outer borders go gray, the inner ones transparent, and
                // the tooltips are removed.
                payApprovalControlBorder1.BorderBrush = graySolidColorBrush;
                payApprovalControlBorder2.BorderBrush = transparentSolidColorBrush;

                billingApprovalControlBorder1.BorderBrush = graySolidColorBrush;
                billingApprovalControlBorder2.BorderBrush = transparentSolidColorBrush;

                ToolTipService.SetToolTip(payApprovalControlBorder1, null);
                ToolTipService.SetToolTip(billingApprovalControlBorder1, null);
            }
        }
    }
}
