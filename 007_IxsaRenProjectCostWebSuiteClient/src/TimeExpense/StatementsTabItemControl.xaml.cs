/*
 * Code-behind for the statements tab: it creates StatementsViewModel only once App.Data raises
 * Initialized, mirrors the grid's multi-selection into the view model, and moves focus when the
 * view model asks for it by property name. An alert image opens and closes a popup through
 * storyboards, and any focus change on the root visual closes the popup. When the Main view is
 * disposed, the handlers hooked in the constructor and the view model's MoveFocus subscription are
 * removed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public partial class StatementsTabItemControl : TabItemContentBase
	{
		#region Private Fields

		/// <summary>
		/// Null until Startup runs, and null again after the Main view is disposed.
		/// </summary>
		StatementsViewModel statementsViewModel;

		#endregion

		#region Public Methods

		public StatementsTabItemControl()
		{
			InitializeComponent();
			CancelLoadFocus();

			// In design mode no handlers are attached and Startup is never triggered, so the
			// control has no DataContext.
			if (!App.IsInDesignMode)
			{
				alertImage.MouseEnter += new MouseEventHandler(AlertImage_MouseEnter);
				alertImage.MouseLeave += new MouseEventHandler(AlertImage_MouseLeave);
				alertImage.MouseLeftButtonUp += new MouseButtonEventHandler(AlertImage_MouseLeftButtonUp);

				// Each Initialized event runs Startup, which builds a fresh view model.
				App.Data.Initialized += new EventHandler<EventArgs>(Data_Initialized);
				App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
				// Both focus events share one handler, so gaining or losing focus anywhere closes
				// an open popup.
				App.Current.RootVisual.GotFocus += RootVisual_FocusChanged;
				App.Current.RootVisual.LostFocus += RootVisual_FocusChanged;
			}
		}

		public void Startup()
		{
			statementsViewModel = new StatementsViewModel();
			this.DataContext = statementsViewModel;
			statementsViewModel.MoveFocus += new EventHandler<MoveFocusEventArgs>(StatementsViewModel_MoveFocus);

			// Support getting SelectedStatementTransactions for multi-select editing.
			this.statementTransactionsDataGrid.SelectionChanged += (s, e) =>
			{
				// Copies the selected rows into a new list on each selection change, so the view
				// model holds a snapshot rather than the live SelectedItems.
				this.statementsViewModel.SelectedStatementTransactions = this.statementTransactionsDataGrid.SelectedItems.Cast<StatementTransaction>().ToList();
			};
		}

		#endregion

		#region Event Handlers

		private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
		{
			// Rebind so the subgrids will be updated
			alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
			alertPopupOpen.Begin();
		}

		private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
		{
			alertPopupClose.Begin();
		}

		private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// A click toggles the popup: it closes the popup if open, otherwise it refreshes the
			// items and opens it.
			if (alertPopup.IsOpen)
			{
				alertPopupClose.Begin();
			}
			else
			{
				// Rebind so the subgrids will be updated
				alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
				alertPopupOpen.Begin();
			}
		}

		void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
		{
			// Only disposal of the Main view tears this control down; other views are ignored.
			if (e.View == View.Main)
			{
				// Removing handlers with newly created delegates works because delegates compare
				// equal by target and method.
				if (statementsViewModel != null)
					statementsViewModel.MoveFocus -= new EventHandler<MoveFocusEventArgs>(StatementsViewModel_MoveFocus);
				this.DataContext = null;
				this.statementsViewModel = null;

				alertImage.MouseEnter -= new MouseEventHandler(AlertImage_MouseEnter);
				alertImage.MouseLeave -= new MouseEventHandler(AlertImage_MouseLeave);
				alertImage.MouseLeftButtonUp -= new MouseButtonEventHandler(AlertImage_MouseLeftButtonUp);
				App.Data.Initialized -= new EventHandler<EventArgs>(Data_Initialized);
				App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
				App.Current.RootVisual.GotFocus -= RootVisual_FocusChanged;
				App.Current.RootVisual.LostFocus -= RootVisual_FocusChanged;
			}
		}

		void Data_Initialized(object sender, EventArgs e)
		{
			Startup();
		}

		void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
		{
			if (alertPopup.IsOpen)
			{
				alertPopupClose.Begin();
			}
		}

		private void StatementsViewModel_MoveFocus(object sender, MoveFocusEventArgs e)
		{
			// Save and restore focus requests are ignored here; only direct moves are handled.
			if (!e.SaveFocus && !e.RestoreFocus)
			{
				switch (e.PropertyName)
				{
					case("ProjectId"):
						this.MoveFocus(this.projectIdTextBox, e.NextControl);
						break;
					case("TaskId"):
						this.MoveFocus(this.taskIdTextBox, e.NextControl);
						break;
					// Any other property name throws, so each new name the view model sends needs
					// a matching case.
					default:
						throw new ArgumentException(string.Format("Invalid Property Name: {0}", e.PropertyName));
				}
			}
		}

		#endregion
	}
}
