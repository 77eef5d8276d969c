/*
 * Code-behind for the invoice approval tab. It loads its XAML, keeps references to the named
 * elements, and runs an alert popup from the alert image. The constructor hooks mouse,
 * data-context, view-disposal and root focus events, but skips all of them in design mode. When
 * the layout root's data context becomes a MainViewModel, Startup subscribes to that model's
 * Invoice. After that, any Invoice property change or any focus change on the root visual closes
 * an open popup. Disposal of the Main view detaches every handler added here and drops the view
 * model reference.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
	public class InvoiceTabItemControl : TabItemContentBase
	{
		/// <summary>
		/// Null until the layout root receives a MainViewModel as its data context, and reset to
		/// null when the Main view is disposed.
		/// </summary>
		private MainViewModel mainViewModel;
		private BusyIndicator invoiceBusyIndicator;
		private Grid layoutRoot;
		private StackPanel includeTransactionTypeRadioGroup;
		private StackPanel approveGroup;
		private System.Windows.Controls.Primitives.Popup alertPopup;
		private Storyboard alertPopupOpen;
		private Storyboard alertPopupClose;
		private Border alertPopupBody;
		private System.Windows.Media.ScaleTransform scaleTransform;
		private ItemsControl alertPopupItems;
		private Image alertImage;
		private DataGrid customerListDataGrid;
		private DataGrid transactionDataGrid;
		private DataGridTemplateColumn selectCheckboxColumn;
		private DataGridTemplateColumn transactionDateColumn;
		private DataGridTemplateColumn lockedByColumn;
		private TransactionDetail invoiceTransactionDetail;
		/// <summary>
		/// Guards InitializeComponent so the XAML is loaded and the fields are resolved only once
		/// per instance.
		/// </summary>
		private bool _contentLoaded;
		
		public InvoiceTabItemControl()
		{
			this.InitializeComponent();

			// In the designer no handlers are attached, so none of the runtime-only App members
			// below are touched.
			if (!App.IsInDesignMode)
			{
				this.alertImage.MouseEnter += new MouseEventHandler(this.AlertImage_MouseEnter);
				this.alertImage.MouseLeave += new MouseEventHandler(this.AlertImage_MouseLeave);
				this.alertImage.MouseLeftButtonUp += new MouseButtonEventHandler(this.AlertImage_MouseLeftButtonUp);

				this.layoutRoot.DataContextChanged += new DependencyPropertyChangedEventHandler(this.LayoutRoot_DataContextChanged);

				App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(this.App_ViewDisposed);
				// GotFocus and LostFocus share one handler, so focus moving anywhere under the
				// root visual closes an open alert popup.
				App.Current.RootVisual.GotFocus += new RoutedEventHandler(this.RootVisual_FocusChanged);
				App.Current.RootVisual.LostFocus += new RoutedEventHandler(this.RootVisual_FocusChanged);
			}
		}

		/// <summary>
		/// Expects mainViewModel to be set already; LayoutRoot_DataContextChanged assigns it just
		/// before calling this.
		/// </summary>
		public void Startup()
		{
			this.mainViewModel.Invoice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.MainViewModel_Invoice_PropertyChanged);
			this.mainViewModel.Invoice.ActiveTransactions.ItemPropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.Invoice_ActiveTransactions_ItemPropertyChanged);
		}

		private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
		{
			this.alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);

			this.alertPopupOpen.Begin();
		}

		private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
		{
			this.alertPopupClose.Begin();
		}

		/// <summary>
		/// A click toggles the popup: it closes an open popup, or otherwise refreshes the items and
		/// opens it as hovering does.
		/// </summary>
		private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (this.alertPopup.IsOpen)
			{
				this.alertPopupClose.Begin();
				return;
			}

			this.alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
			this.alertPopupOpen.Begin();
		}

		private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
		{
			// Disposal of any other view is ignored; only the Main view tears down this control's
			// subscriptions.
			if (e.View == View.Main)
			{
				if (this.mainViewModel != null)
				{
					// Removing a new delegate works because delegates compare equal by target and
					// method, so this detaches the one added in Startup.
					this.mainViewModel.Invoice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.MainViewModel_Invoice_PropertyChanged);
					this.mainViewModel.Invoice.ActiveTransactions.ItemPropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.Invoice_ActiveTransactions_ItemPropertyChanged);
					this.mainViewModel = null;
				}

				this.alertImage.MouseEnter -= new MouseEventHandler(this.AlertImage_MouseEnter);
				this.alertImage.MouseLeave -= new MouseEventHandler(this.AlertImage_MouseLeave);
				this.alertImage.MouseLeftButtonUp -= new MouseButtonEventHandler(this.AlertImage_MouseLeftButtonUp);

				this.layoutRoot.DataContextChanged -= new DependencyPropertyChangedEventHandler(this.LayoutRoot_DataContextChanged);

				App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(this.App_ViewDisposed);
				App.Current.RootVisual.GotFocus -= new RoutedEventHandler(this.RootVisual_FocusChanged);
				App.Current.RootVisual.LostFocus -= new RoutedEventHandler(this.RootVisual_FocusChanged);
			}
		}

		private void Invoice_ActiveTransactions_ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Row details are collapsed, laid out, then shown again so the grid re-measures them
			// after a billing description edit changes their content.
			if (String.Equals(e.PropertyName, "BillingDescription"))
			{
				this.transactionDataGrid.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;
				this.transactionDataGrid.UpdateLayout();
				this.transactionDataGrid.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Visible;
			}
		}

		private void LayoutRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// A data context that is not a MainViewModel leaves the current reference and
			// subscriptions unchanged.
			if (e.NewValue is MainViewModel mainViewModel)
			{
				this.mainViewModel = mainViewModel;
				this.Startup();
			}
		}

		private void MainViewModel_Invoice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any change on the Invoice model, whatever the property, closes an open popup.
			if (this.alertPopup.IsOpen)
			{
				this.alertPopupClose.Begin();
			}
		}

		private void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
		{
			if (this.alertPopup.IsOpen)
			{
				this.alertPopupClose.Begin();
			}
		}

		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}

			this._contentLoaded = true;

			Application.LoadComponent(this, new Uri("/IxsaRen.ProjectCost.WebSuite.Client;component/src/Approval/InvoiceTabItemControl.xaml", UriKind.Relative));

			this.invoiceBusyIndicator = (BusyIndicator)this.FindName("invoiceBusyIndicator");
			this.layoutRoot = (Grid)this.FindName("layoutRoot");
			this.includeTransactionTypeRadioGroup = (StackPanel)this.FindName("includeTransactionTypeRadioGroup");
			this.approveGroup = (StackPanel)this.FindName("approveGroup");
			this.alertPopup = (System.Windows.Controls.Primitives.Popup)this.FindName("alertPopup");
			this.alertPopupOpen = (Storyboard)this.FindName("alertPopupOpen");
			this.alertPopupClose = (Storyboard)this.FindName("alertPopupClose");
			this.alertPopupBody = (Border)this.FindName("alertPopupBody");
			this.scaleTransform = (System.Windows.Media.ScaleTransform)this.FindName("scaleTransform");
			this.alertPopupItems = (ItemsControl)this.FindName("alertPopupItems");
			this.alertImage = (Image)this.FindName("alertImage");
			this.customerListDataGrid = (DataGrid)this.FindName("customerListDataGrid");
			this.transactionDataGrid = (DataGrid)this.FindName("transactionDataGrid");
			this.selectCheckboxColumn = (DataGridTemplateColumn)this.FindName("selectCheckboxColumn");
			this.transactionDateColumn = (DataGridTemplateColumn)this.FindName("transactionDateColumn");
			this.lockedByColumn = (DataGridTemplateColumn)this.FindName("lockedByColumn");
			this.invoiceTransactionDetail = (TransactionDetail)this.FindName("invoiceTransactionDetail");
		}
	}
}
