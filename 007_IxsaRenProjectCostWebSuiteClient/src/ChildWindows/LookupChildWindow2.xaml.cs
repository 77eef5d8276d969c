/*
 * Shows a modal picker that lists customers, users, projects, reason codes or tasks in a
 * filterable grid and passes the chosen item to a callback supplied by the caller. Each static
 * Lookup method builds a window, sets the two column headers and shows it. The customer lookup
 * then loads the caller's list at once; the others ask App.Data to fetch items, and those arrive
 * in a Get...Callback. Loaded items go into lookupItems. SetFilter copies the matching ones into
 * ActiveLookupItems, which the grid shows sorted by LookupColumn1, and SetFind then preselects a
 * row. Selecting by button, Enter or double-click calls the one callback field that is set and
 * closes the window with a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Client.Approval;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class LookupChildWindow2 : ChildWindow
  {
    /// <summary>
    /// Prefix that SetFind uses to preselect a row once data has loaded; when empty or whitespace,
    /// the first row is selected instead.
    /// </summary>
    private string find = string.Empty;
    /// <summary>
    /// Passed to AddLookupItems only for project and task lookups.
    /// </summary>
    private TransactionType transactionType;
    /// <summary>
    /// Each Lookup method sets exactly one of these five callbacks; SelectButton_Click checks them
    /// in this order and calls the first one that is not null.
    /// </summary>
    private Action<Customer> lookupCustomerCallbackField;
    private Action<EmulateUser> lookupEmulateUserCallbackField;
    private Action<Project> lookupProjectCallbackField;
    private Action<ReasonCode> lookupReasonCodeCallbackField;
    private Action<Task> lookupTaskCallbackField;

    public LookupChildWindow2()
    {
      InitializeComponent();

      // lookupItems holds every loaded item, and ActiveLookupItems holds the subset that passes
      // the filter.
      this.lookupItems = new ObservableCollection<LookupItem>();
      this.ActiveLookupItems = new ObservableCollection<LookupItem>();
      // The grid binds to a view over the filtered collection, so rows stay sorted ascending by
      // LookupColumn1 whatever order SetFilter adds them in.
      var pagedCollectionView = new PagedCollectionView(this.ActiveLookupItems);
      pagedCollectionView.SortDescriptions.Add(new SortDescription("LookupColumn1", ListSortDirection.Ascending));
      this.lookupDataGrid.ItemsSource = pagedCollectionView;
      this.lookupDataGrid.RowDoubleClickCommand =
        new DelegateCommand<DataGridRow>(this.RowDoubleClickCommandExecute, this.RowDoubleClickCommandCanExecute);
      // Captured before the window is shown, so that LookupWindow2_Closed can give focus back to
      // the control that had it.
      this.lastFocusedControl = FocusManager.GetFocusedElement() as Control;
      this.Closed += this.LookupWindow2_Closed;
      this.cancelButton.Click += this.CancelButton_Click;
      this.eraseButton.Click += this.EraseButton_Click;
      this.filterTextBox.KeyUp += this.FilterTextBox_KeyUp;
      this.filterTextBox.TextChanged += this.FilterTextBox_TextChanged;
      this.lookupDataGrid.PreKeyDown += this.LookupDataGrid_PreKeyDown;
      this.lookupDataGrid.SelectionChanged += this.LookupDataGrid_SelectionChanged;
      this.selectButton.Click += this.SelectButton_Click;

      // The window starts busy, with Select disabled, until data arrives; the callbacks clear the
      // busy state.
      this.IsBusy = true;
    }

    public ObservableCollection<LookupItem> ActiveLookupItems { get; private set; }

    public string Filter
    {
      get { return this.filterTextBox.Text; }
      set { this.filterTextBox.Text = value; }
    }

    public bool IsBusy
    {
      get { return this.busyIndicator.IsBusy; }
      // Setting this to true also disables Select; setting it to false leaves the button alone,
      // and SelectionChanged enables it once a row is selected.
      private set
      {
        this.busyIndicator.IsBusy = value;
        if (value)
        { this.selectButton.IsEnabled = false; }
      }
    }

    private readonly Collection<LookupItem> lookupItems;
    private Control lastFocusedControl;

    public static void LookupCustomer(Collection<Customer> customerList, string find,
                                      Action<Customer> lookupCustomerCallback)
    {
      var lookupWindow2 = new LookupChildWindow2 {
        Title = "Customers", 
        lookupCustomerCallbackField = lookupCustomerCallback, 
        find = find
      };
      const int customerNumberHeaderIndex = 0;
      const int customerNameHeaderIndex = 1;
      lookupWindow2.lookupDataGrid.Columns[customerNumberHeaderIndex].Header = "Customer Number";
      lookupWindow2.lookupDataGrid.Columns[customerNameHeaderIndex].Header = "Customer Name";

      lookupWindow2.Show();
      // The customer list comes from the caller, so the busy state is cleared at once and
      // filtering runs right away; a null list leaves the grid empty, but DataRetrieved still
      // runs.
      lookupWindow2.IsBusy = false;
      if (customerList != null)
      { LookupItem.AddLookupItems(lookupWindow2.lookupItems, customerList); }
      lookupWindow2.DataRetrieved();
    }

    public static void LookupEmulateUser(Action<EmulateUser> lookupEmulateUserCallback)
    {
      // The find prefix is the signed-in user's ID, so that user is preselected if listed.
      var lookupWindow2 = new LookupChildWindow2 {
        Title = "Users", 
        lookupEmulateUserCallbackField = lookupEmulateUserCallback, 
        find = App.Data.LoginUser.UserId
      };
      const int emulateUserIdHeaderIndex = 0;
      const int emulateUserNameHeaderIndex = 1;
      lookupWindow2.lookupDataGrid.Columns[emulateUserIdHeaderIndex].Header = "User ID";
      lookupWindow2.lookupDataGrid.Columns[emulateUserNameHeaderIndex].Header = "User Name";

      lookupWindow2.Show();

      // The fetch starts after Show, and the window stays busy until GetEmulateUsersCallback runs.
      App.Data.GetEmulateUsers(lookupWindow2.GetEmulateUsersCallback);
    }

    public static void LookupProject(TransactionType transactionType, string find, Action<Project> lookupProjectCallback)
    {
      var lookupWindow2 = new LookupChildWindow2 {
        Title = "Projects", 
        transactionType = transactionType, 
        lookupProjectCallbackField = lookupProjectCallback, 
        find = find
      };
      const int projectIdHeaderIndex = 0;
      const int projectDescriptionHeaderIndex = 1;
      lookupWindow2.lookupDataGrid.Columns[projectIdHeaderIndex].Header = "Project ID";
      lookupWindow2.lookupDataGrid.Columns[projectDescriptionHeaderIndex].Header = "Project Description";

      lookupWindow2.Show();

      App.Data.GetProjects(lookupWindow2.GetProjectsCallback);
    }

    public static void LookupReasonCode(string find, Action<ReasonCode> lookupReasonCodeCallback)
    {
      var lookupWindow2 = new LookupChildWindow2 {
        Title = "Reason Codes", 
        lookupReasonCodeCallbackField = lookupReasonCodeCallback, 
        find = find
      };
      const int reasonCodeIdHeaderIndex = 0;
      const int reasonCodeDescriptionHeaderIndex = 1;
      lookupWindow2.lookupDataGrid.Columns[reasonCodeIdHeaderIndex].Header = "Reason Code ID";
      lookupWindow2.lookupDataGrid.Columns[reasonCodeDescriptionHeaderIndex].Header = "Reason Code Description";

      lookupWindow2.Show();

      App.Data.GetReasonCodes(lookupWindow2.GetReasonCodesCallback);
    }

    public static void LookupTask(string projectId, TransactionType transactionType, string find,
                                  Action<Task> lookupTaskCallback)
    {
      var lookupWindow2 = new LookupChildWindow2 {
        Title = "Tasks", 
        transactionType = transactionType, 
        lookupTaskCallbackField = lookupTaskCallback, 
        find = find
      };
      const int taskIdHeaderIndex = 0;
      const int taskDescriptionHeaderIndex = 1;
      lookupWindow2.lookupDataGrid.Columns[taskIdHeaderIndex].Header = "Task ID";
      lookupWindow2.lookupDataGrid.Columns[taskDescriptionHeaderIndex].Header = "Task Description";

      lookupWindow2.Show();

      App.Data.GetTasks(projectId, lookupWindow2.GetTasksCallback);
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      // A false result closes the window without calling any callback.
      this.DialogResult = false;
    }

    private void DataRetrieved()
    {
      // SetFilter must run first, because SetFind searches ActiveLookupItems, which SetFilter
      // rebuilds.
      this.SetFilter();
      this.SetFind();
    }

    private void EraseButton_Click(object sender, RoutedEventArgs e)
    {
      // Setting Filter raises TextChanged, which reruns SetFilter; an empty filter lists every
      // item again.
      this.Filter = string.Empty;
    }

    private void FilterTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      { this.Filter = string.Empty; }
    }

    private void FilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      this.SetFilter();
    }

    private void GetEmulateUsersCallback(IEnumerable<EmulateUser> emulateUsers)
    {
      // A null result clears the busy state but leaves the grid empty, and no find is applied.
      this.IsBusy = false;
      if (emulateUsers != null)
      {
        LookupItem.AddLookupItems(this.lookupItems, emulateUsers);
        this.DataRetrieved();
      }
    }

    private void GetProjectsCallback(IEnumerable<Project> projects)
    {
      this.IsBusy = false;
      if (projects != null)
      {
        LookupItem.AddLookupItems(this.lookupItems, this.transactionType, projects);
        this.DataRetrieved();
      }
    }

    private void GetReasonCodesCallback(IEnumerable<ReasonCode> reasonCodes)
    {
      this.IsBusy = false;
      if (reasonCodes != null)
      {
        LookupItem.AddLookupItems(this.lookupItems, reasonCodes);
        this.DataRetrieved();
      }
    }

    private void GetTasksCallback(IEnumerable<Task> tasks)
    {
      this.IsBusy = false;
      if (tasks != null)
      {
        LookupItem.AddLookupItems(this.lookupItems, this.transactionType, tasks);
        this.DataRetrieved();
      }
    }

    private void LookupDataGrid_PreKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Enter)
      {
        e.Handled = true;
        // Enter is marked handled and treated like a Select click; null sender and args are fine
        // because SelectButton_Click uses neither.
        this.SelectButton_Click(null, null);
      }
    }

    private void LookupDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    { this.selectButton.IsEnabled = this.lookupDataGrid.SelectedItem != null; }

    private void LookupWindow2_Closed(object sender, EventArgs e)
    {
      if (this.lastFocusedControl != null)
      { this.lastFocusedControl.Focus(); }

      // Removes every handler the constructor attached, including this one.
      this.Closed -= this.LookupWindow2_Closed;
      this.cancelButton.Click -= this.CancelButton_Click;
      this.eraseButton.Click -= this.EraseButton_Click;
      this.filterTextBox.KeyUp -= this.FilterTextBox_KeyUp;
      this.filterTextBox.TextChanged -= this.FilterTextBox_TextChanged;
      this.lookupDataGrid.PreKeyDown -= this.LookupDataGrid_PreKeyDown;
      this.lookupDataGrid.SelectionChanged -= this.LookupDataGrid_SelectionChanged;
      this.selectButton.Click -= this.SelectButton_Click;
    }

    private bool RowDoubleClickCommandCanExecute(DataGridRow dataGridRow)
    { return true; }

    private void RowDoubleClickCommandExecute(DataGridRow dataGridRow)
    {
      // RowDoubleClickCommandCanExecute always returns true, so a double-click always acts as
      // Select.
      if (this.RowDoubleClickCommandCanExecute(dataGridRow))
      { this.SelectButton_Click(null, null); }
    }

    private void SelectButton_Click(object sender, RoutedEventArgs e)
    {
      // If the selected item's type does not match the active callback, the cast gives null and no
      // callback runs, yet the window still closes with a true result.
      if (this.lookupDataGrid.SelectedItem != null)
      {
        if (this.lookupCustomerCallbackField != null)
        {
          var customer = ((LookupItem) this.lookupDataGrid.SelectedItem).OriginalLookupItem as Customer;
          if (customer != null)
          { this.lookupCustomerCallbackField(customer); }
        }
        else if (this.lookupEmulateUserCallbackField != null)
        {
          var emulateUser = ((LookupItem) this.lookupDataGrid.SelectedItem).OriginalLookupItem as EmulateUser;
          if (emulateUser != null)
          { this.lookupEmulateUserCallbackField(emulateUser); }
        }
        else if (this.lookupProjectCallbackField != null)
        {
          var project = ((LookupItem) this.lookupDataGrid.SelectedItem).OriginalLookupItem as Project;
          if (project != null)
          { this.lookupProjectCallbackField(project); }
        }
        else if (this.lookupReasonCodeCallbackField != null)
        {
          var reasonCode = ((LookupItem) this.lookupDataGrid.SelectedItem).OriginalLookupItem as ReasonCode;
          if (reasonCode != null)
          { this.lookupReasonCodeCallbackField(reasonCode); }
        }
        else if (this.lookupTaskCallbackField != null)
        {
          var task = ((LookupItem) this.lookupDataGrid.SelectedItem).OriginalLookupItem as Task;
          if (task != null)
          { this.lookupTaskCallbackField(task); }
        }

        this.DialogResult = true;
      }
      else
      { MessageWindow.Show("Please select a line", "Warning", Images.Warning); }
    }

    private void SetFilter()
    {
      // The list is rebuilt from scratch each time. Matching is a case-insensitive substring test
      // on either column, so an empty filter keeps everything; for example, filter "ab" keeps
      // LookupColumn1 "CAB-01" and LookupColumn2 "Abbey Road".
      this.ActiveLookupItems.Clear();
      foreach (LookupItem lookupItem in this.lookupItems)
      {
        if (lookupItem.LookupColumn1.ToLower().Contains(this.Filter.ToLower()) ||
            lookupItem.LookupColumn2.ToLower().Contains(this.Filter.ToLower()))
        { this.ActiveLookupItems.Add(lookupItem); }
      }

      // Index 0 is the grid's first row in the sorted view, that is, the lowest LookupColumn1.
      if (this.ActiveLookupItems.Count > 0)
      { this.lookupDataGrid.SelectedIndex = 0; }
    }

    private void SetFind()
    {
      if (!string.IsNullOrWhiteSpace(this.find))
      {
        // Among the filtered items, picks the lowest LookupColumn1 that starts with find, ignoring
        // case. Example: with find "10" and items "1002", "1001" and "2001", the row "1001" is
        // selected.
        IOrderedEnumerable<LookupItem> lookupItemsOrdered = from item in this.ActiveLookupItems
          where item.LookupColumn1.StartsWith(this.find, StringComparison.OrdinalIgnoreCase)
          orderby item.LookupColumn1
          select item;
        if (lookupItemsOrdered.Count() > 0)
        { this.lookupDataGrid.SelectedItem = lookupItemsOrdered.First(); }
        else
        {
          // If no item starts with find, the first row is selected instead.
          if (this.ActiveLookupItems.Count > 0)
          { this.lookupDataGrid.SelectedIndex = 0; }
        }
      }
      else
      {
        if (this.ActiveLookupItems.Count > 0)
        { this.lookupDataGrid.SelectedIndex = 0; }
      }
    }
  }
}
