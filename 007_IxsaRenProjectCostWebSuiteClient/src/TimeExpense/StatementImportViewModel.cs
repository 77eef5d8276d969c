/*
 * Drives a statement import dialog: the user picks an OFX, QFX or QBO file, its text is sent to
 * the service for conversion, and the returned non-duplicate transactions fill Transactions, which
 * SetActiveTransactions copies into ActiveTransactions behind a sorted PagedCollectionView.
 * Selection changes flow back through UpdateHeaderIsSelected, which sets the tri-state header
 * value and re-evaluates OkCommand. OK sends the selected transactions in an Import save request
 * and closes the window with true on success, while Cancel closes it with false. IsBusy and
 * StatusMessage are set while each service call is pending and are reset in its completion
 * handler.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Controls;
using System.Windows.Data;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;

using ContractsTimeExpense = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
public class StatementImportViewModel : Observable
{
	#region Private Fields

	/// <summary>
	/// Window-supplied callback, called with true after a successful save and with false on cancel;
	/// both call sites check it for null before calling.
	/// </summary>
	private Action<bool> closeWindowActionField;

	/// <summary>
	/// Id taken from the latest save's AsyncUserState; the save completion passes it to
	/// IsCurrentContext before it acts on the result.
	/// </summary>
	private Guid currentSaveStatementTransactionsRequest = Guid.Empty;

	private bool isBusyField;

	private string statusMessageField = String.Empty;

	private OpenFileDialog openFileDialog;

	private string fileNameField;

	/// <summary>
	/// Backing value for HeaderIsSelected, recomputed from ActiveTransactions by
	/// UpdateHeaderIsSelected.
	/// </summary>
	private bool? activeTransactionsSelectedState = CheckedState.None;

	#endregion

	#region Construction

	public StatementImportViewModel(Action<bool> closeWindowAction)
	{
		closeWindowActionField = closeWindowAction;

		// DelegateCommands
		CancelCommand = new DelegateCommand(CancelCommandExecute);
		OkCommand = new DelegateCommand(OkCommandExecute, OkCommandCanExecute);
		OpenFileCommand = new DelegateCommand(OpenFileCommandExecute);

		// One dialog instance is reused for every open; its File is read only after ShowDialog
		// returns true.
		openFileDialog = new OpenFileDialog();

		Transactions = new Collection<StatementTransaction>();
		ActiveTransactions = new SortableObservableCollection<StatementTransaction>();
		ActiveTransactionsView = new PagedCollectionView(ActiveTransactions);
		// Rows sort by FinancialInstitution first, then by TransactionDate within each
		// institution.
		ActiveTransactionsView.SortDescriptions.Add(new SortDescription("FinancialInstitution", ListSortDirection.Ascending));
		ActiveTransactionsView.SortDescriptions.Add(new SortDescription("TransactionDate", ListSortDirection.Ascending));
		// Syncs with the still-empty Transactions so HasActiveTransactions and the header state
		// are raised once before any file is loaded.
		SetActiveTransactions();
	}

	#endregion

	#region Public Properties - Collections

	public SortableObservableCollection<StatementTransaction> ActiveTransactions { get; private set; }

	public PagedCollectionView ActiveTransactionsView { get; private set; }

	/// <summary>
	/// Full list of imported non-duplicate transactions; OK reads the selection from here, while
	/// the grid binds to ActiveTransactions.
	/// </summary>
	public Collection<StatementTransaction> Transactions { get; private set; }

	#endregion

	#region Public Properties - Behaviors

	public DelegateCommand CancelCommand { get; private set; }

	public string FileName
	{
		get { return fileNameField; }
		set
		{
			if (value != fileNameField)
			{
				fileNameField = value;
				OnPropertyChanged("FileName");
			}
		}
	}

	public bool HasActiveTransactions { get { return ActiveTransactions.Count > 0; } }

	public Boolean? HeaderIsSelected
	{
		get { return activeTransactionsSelectedState; }
		set
		{
			// Any value other than true, including null, deselects every active transaction; the
			// backing field is not assigned here but is left to UpdateHeaderIsSelected.
			UpdateTransactionsSelected(value == true ? true : false);
			OnPropertyChanged("HeaderIsSelected", true);
		}
	}

	public bool IsBusy
	{
		get { return isBusyField; }
		set
		{
			if (value != isBusyField)
			{
				isBusyField = value;
				OnPropertyChanged("IsBusy",true);
			}
		}
	}

	public DelegateCommand OkCommand { get; private set; }

	public DelegateCommand OpenFileCommand { get; private set; }

	public string StatusMessage
	{
		get { return statusMessageField; }
		private set
		{
			if (value != statusMessageField)
			{
				statusMessageField = value;
				OnPropertyChanged("StatusMessage", true);
			}
		}
	}

	#endregion

	#region Behaviors

	void CancelCommandExecute()
	{
		if (CancelCommand.CanExecute())
		{
			if (closeWindowActionField != null)
			{
				closeWindowActionField(false);
			}
		}
	}

	bool OkCommandCanExecute()
	{
		// OK is enabled only while at least one transaction is selected, so it is disabled when
		// nothing is loaded.
		return Transactions.Any(t => t.IsSelected);
	}

	void OkCommandExecute()
	{
		if (OkCommand.CanExecute())
		{
			// Do save
			var request = new ContractsTimeExpense.SaveStatementTransactionsRequest();
			request.Context = App.Data.GetEncryptedSessionContext();
			request.Action = ContractsTimeExpense.SaveStatementTransactionsAction.Import;
			// Only selected transactions are sent; unselected ones are left out of the import.
			foreach (var item in Transactions.Where(t => t.IsSelected))
			{
				request.StatementTransactions.Add(item);
			}

			// Make the call
			var userState = new AsyncUserState();
			currentSaveStatementTransactionsRequest = userState.CurrentRequest;
			var client = new ProjectCostServiceClient();
			client.TimeExpense_SaveStatementTransactionsCompleted += (s, e) =>
			{
				client.CloseAsync(e.UserState);
				client = null;
				StatusMessage = string.Empty;
				IsBusy = false;
				// The result is acted on only when the user is still logged in, CheckErrors passes
				// and the state matches the stored request id; busy state and message are cleared
				// above either way.
				if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(e) && userState.IsCurrentContext(currentSaveStatementTransactionsRequest))
				{
					if (e.Result.Success)
					{
						if (closeWindowActionField != null)
						{
							closeWindowActionField(true);
						}
					}
					else
					{
						MessageWindow.ShowResponseErrorMessage(e);
					}
				}
			};
			// Busy state is set after the call starts and is cleared by the completion handler.
			client.TimeExpense_SaveStatementTransactionsAsync(request, userState);
			StatusMessage = "Saving...";
			IsBusy = true;
		}
	}

	void OpenFileCommandExecute()
	{
		// [DESIGN]
		// Filter: Accept *.qfx and *.ofx files
		openFileDialog.Filter = "OFX Files (*.ofx;*.qfx;*.qbo)|*.ofx;*.qfx;*.qbo|All Files|*.*";

		// Index is set to 1 so the OFX filter is selected by default
		openFileDialog.FilterIndex = 1;
		openFileDialog.Multiselect = false;

		// Stays null when ShowDialog throws, so the import block below is skipped.
		bool? result = null;
		try
		{
			result = openFileDialog.ShowDialog();
		}
		catch (SecurityException)
		{
			MessageWindow.Show("Security restrictions are preventing this action", "Warning", Images.Warning);
		}
		catch (InvalidOperationException ex)
		{
			MessageWindow.Show(string.Format("Unexpected exception trying to open SaveFileDialog: {0}", ex.Message), "Error", Images.Alert);
		}

		if (result == true)
		{
			// Clear *all* previous file contents.
			Transactions.Clear();
			// Clearing and resyncing before the read empties the grid while the import runs.
			SetActiveTransactions();
			FileName = openFileDialog.File.Name;
			string content = null;

			// Using-statement will Dispose when done
			using (StreamReader reader = openFileDialog.File.OpenText())
			{
				content = reader.ReadToEnd();
			}

			var request = new ContractsTimeExpense.ConvertOfxToStatementTransactionsRequest
			{
				Context = App.Data.GetEncryptedSessionContext(),
				OfxDocument = content
			};

			AsyncUserState userState = new AsyncUserState();
			ProjectCostServiceClient client = new ProjectCostServiceClient();
			client.TimeExpense_ConvertOfxToStatementTransactionsCompleted += (s, e) =>
			{
				client.CloseAsync(userState);
				client = null;

				StatusMessage = string.Empty;
				IsBusy = false;

				// Checks run in order: logged in, then current context, then CheckErrors.
				if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
				{
					if (e.Result.Success)
					{
						int duplicateCount = 0;
						// Duplicates are counted, not shown; for example, 10 returned items with 3
						// flagged IsDuplicate add 7 rows and report "Not showing 3 duplicate
						// transactions".
						foreach (var item in e.Result.StatementTransactions)
						{
							if (item.IsDuplicate)
							{
								duplicateCount++;
							}
							else
							{
								// Each new row gets UpdateHeaderIsSelected as its callback.
								Transactions.Add(new StatementTransaction(item, UpdateHeaderIsSelected));
							}
						}
						if (duplicateCount > 0)
						{
							StatusMessage = string.Format("Not showing {0} duplicate transactions which were previously imported.", duplicateCount);
						}
					}
					else
					{
						MessageWindow.Show(e.Result.Message, "Error", Images.Alert);
					}
				}
				// Runs on every completion, failed or not, so a failed import leaves the grid
				// empty because Transactions was cleared above.
				SetActiveTransactions();
			};
			client.TimeExpense_ConvertOfxToStatementTransactionsAsync(request, userState);
			StatusMessage = "Importing...";
			IsBusy = true;
		}
	}

	#endregion

	#region Support Methods

	void SetActiveTransactions()
	{
		ActiveTransactions.Clear();
		foreach (var transaction in Transactions)
		{
			ActiveTransactions.Add(transaction);
		}
		OnPropertyChanged("HasActiveTransactions");
		UpdateHeaderIsSelected();
	}

	void UpdateHeaderIsSelected()
	{
		// Just the activeTransactions, not the Searched transactions.
		var previousState = activeTransactionsSelectedState;
		// For example, 3 rows with 1 selected gives both flags true and state Some; an empty list
		// gives both false and state None.
		bool hasChecked = ActiveTransactions.Any(t => t.IsSelected);
		bool hasUnchecked = ActiveTransactions.Any(t => t.IsSelected == false);

		// Apply this to the activeTransactions only.
		if (hasChecked && hasUnchecked)
		{
			activeTransactionsSelectedState = CheckedState.Some;
		}
		else if (hasChecked)
		{
			activeTransactionsSelectedState = CheckedState.All;
		}
		else
		{
			activeTransactionsSelectedState = CheckedState.None;
		}

		// Raises HeaderIsSelected and re-evaluates OkCommand only when the state actually changes.
		if (activeTransactionsSelectedState != previousState)
		{
			OnPropertyChanged("HeaderIsSelected");
			OkCommand.OnCanExecuteChanged();
		}
	}

	/// <summary>
	/// Sets IsSelected on each active row; this method itself raises no notification.
	/// </summary>
	void UpdateTransactionsSelected(bool selected)
	{
		// Apply to only active, not the Searched transactions.
		foreach (var transaction in ActiveTransactions)
		{
			transaction.IsSelected = selected;
		}
	}

	#endregion
}
}
