/*
 * Modal window for picking one task from a project's task tree. LookupTask creates and shows the
 * window, stores the transaction type, callback and task id to preselect, then asks
 * App.Data.GetTasks for the tasks, with ShowTasks as the result handler and the busy indicator on
 * meanwhile. ShowTasks builds the tree from the flat list, applies the filter and queues
 * SetFindNode to select the requested task. Picking a task with the button, by Enter, or through
 * the Select action handed to each node invokes the callback and closes with DialogResult true.
 * Closing restores the earlier focus and detaches every handler.
 */
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class TaskLookupChildWindow : ChildWindow
  {
    private TransactionType transactionType;
    /// <summary>
    /// Captured in the constructor so TaskLookupChildWindow_Closed can give focus back.
    /// </summary>
    private Control lastFocusedControl;
    private Action<Task> lookupTaskCallbackField;
    /// <summary>
    /// Task id to preselect; empty or whitespace means none.
    /// </summary>
    private string find = string.Empty;

    public TaskLookupChildWindow()
    {
      InitializeComponent();

      this.Closed += this.TaskLookupChildWindow_Closed;
      this.selectButton.Click += SelectButton_Click;
      this.cancelButton.Click += CancelButton_Click;
      this.displayByDescriptionRadioButton.Checked += DisplayByRadioButton_Checked;
      this.displayByIdRadioButton.Checked += this.DisplayByRadioButton_Checked;
      this.eraseButton.Click += EraseButton_Click;
      this.filterTextBox.KeyUp += FilterTextBox_KeyUp;
      this.filterTextBox.TextChanged += FilterTextBox_TextChanged;
      this.taskLookupTreeView.KeyUp += this.TaskLookupTreeView_KeyUp;
      this.taskLookupTreeView.SelectedItemChanged += this.TaskLookupTreeView_SelectedItemChanged;

      TaskNodes = new ObservableCollection<TaskNode>();

      this.taskLookupTreeView.ItemsSource = TaskNodes;
      this.selectButton.IsEnabled = false;

      // Handlers are already attached, so this check raises DisplayByRadioButton_Checked against
      // the still empty TaskNodes.
      if (App.Data.DisplayBy == DisplayBy.Id)
      {
        this.displayByIdRadioButton.IsChecked = true;
      }
      else
      {
        this.displayByDescriptionRadioButton.IsChecked = true;
      }

      lastFocusedControl = FocusManager.GetFocusedElement() as Control;
    }

    public string Filter
    {
      get { return this.filterTextBox.Text; }
      set { this.filterTextBox.Text = value; }
    }

    /// <summary>
    /// Setting busy disables the select button, but clearing it does not enable it again; only a
    /// selection change does that.
    /// </summary>
    public bool IsBusy
    {
      get { return busyIndicator.IsBusy; }
      private set
      {
        busyIndicator.IsBusy = value;
        this.displayByDescriptionRadioButton.IsEnabled = !value;
        this.displayByIdRadioButton.IsEnabled = !value;

        if (value)
        {
          this.selectButton.IsEnabled = false;
        }
      }
    }

    public ObservableCollection<TaskNode> TaskNodes { get; private set; }

    /// <summary>
    /// The window is shown before the tasks are requested; the tree is filled when ShowTasks runs.
    /// </summary>
    public static void LookupTask(string projectId, TransactionType transactionType, string find, Action<Task> lookupTaskCallback)
    {
      var childWindow = new TaskLookupChildWindow();
      childWindow.transactionType = transactionType;
      childWindow.lookupTaskCallbackField = lookupTaskCallback;
      childWindow.find = find;
      childWindow.Show();
      childWindow.GetTasks(projectId);
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
    }

    private void DisplayByRadioButton_Checked(object sender, RoutedEventArgs e)
    {
      // IsChecked is a nullable bool, so a null state counts as Description. The mode is pushed to
      // nodes at every depth, and then the filter is run again.
      DisplayBy displayBy = this.displayByIdRadioButton.IsChecked == true ? DisplayBy.Id : DisplayBy.Description;

      if (TaskNodes != null)
      {
        foreach (TaskNode node in TaskNodes.Traverse(n => n.TaskNodes))
        {
          node.DisplayBy = displayBy;
        }
      }

      SetFilter();
    }

    private void EraseButton_Click(object sender, RoutedEventArgs e)
    {
      Filter = string.Empty;
    }

    /// <summary>
    /// Searches every depth and returns the first node with that number, or null.
    /// </summary>
    private TaskNode FindNode(int taskNumber)
    {
      var result = TaskNodes.Traverse(n => n.TaskNodes).Where(taskNode => taskNode.TaskNumber == taskNumber);
      return result.FirstOrDefault();
    }

    /// <summary>
    /// Clearing the text raises TextChanged, which runs SetFilter again.
    /// </summary>
    private void FilterTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        Filter = string.Empty;
      }
    }

    private void FilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      SetFilter();
    }

    private void GetTasks(string projectId)
    {
      var action = new Action<IEnumerable<Task>>(ShowTasks);
      IsBusy = true;
      App.Data.GetTasks(projectId, action);
    }

    /// <summary>
    /// With no selected node it warns and stays open. A selected node whose Task is null closes the
    /// window without invoking the callback. Selectable is not checked here; the button is only
    /// enabled for selectable nodes.
    /// </summary>
    private void Select()
    {
      var node = this.taskLookupTreeView.SelectedItem as TaskNode;

      if (node != null)
      {
        var task = node.Task;

        if (task != null)
        {
          this.lookupTaskCallbackField?.Invoke(task);
        }

        this.DialogResult = true;
      }
      else
      {
        MessageWindow.Show("Please select a line", "Warning", Images.Warning);
      }
    }

    private void SelectButton_Click(object sender, RoutedEventArgs e)
    {
      Select();
    }

    /// <summary>
    /// Only the top-level nodes receive the lower-cased filter text directly.
    /// </summary>
    private void SetFilter()
    {
      foreach (TaskNode control in this.TaskNodes)
      {
        control.SetFilter(Filter.ToLower());
      }
    }

    /// <summary>
    /// Does nothing when find is blank. The first task whose TaskId matches find, ignoring case, is
    /// selected and its path expanded. Focus goes to the tree on a later dispatcher pass, and only
    /// if the node's container exists.
    /// </summary>
    private void SetFindNode()
    {
      if (!string.IsNullOrWhiteSpace(this.find))
      {
        this.taskLookupTreeView.ExpandAll();
        this.taskLookupTreeView.CollapseAll();
        var result = TaskNodes.Traverse(t => t.TaskNodes).Where(node => node.Task.TaskId.Equals(find, StringComparison.OrdinalIgnoreCase));
        var node = result.FirstOrDefault();

        if (node != null)
        {
          node.IsSelected = true;
          this.taskLookupTreeView.ExpandSelectedPath();

          var containerFromItem = taskLookupTreeView.GetContainerFromItem(node);

          if (containerFromItem != null)
          {
            containerFromItem.ExpandPath();

            var action = new Action(() =>
            {
              this.taskLookupTreeView.Focus();
            });

            this.Dispatcher.BeginInvoke(action);
          }
        }
      }
    }

    /// <summary>
    /// Also removes this handler itself, so the window holds no subscriptions after closing.
    /// </summary>
    private void TaskLookupChildWindow_Closed(object sender, EventArgs e)
    {
      lastFocusedControl?.Focus();
      
      this.Closed -= this.TaskLookupChildWindow_Closed;
      this.selectButton.Click -= SelectButton_Click;
      this.cancelButton.Click -= CancelButton_Click;
      this.displayByDescriptionRadioButton.Checked -= DisplayByRadioButton_Checked;
      this.displayByIdRadioButton.Checked -= DisplayByRadioButton_Checked;
      this.eraseButton.Click -= EraseButton_Click;
      this.filterTextBox.KeyUp -= FilterTextBox_KeyUp;
      this.filterTextBox.TextChanged -= FilterTextBox_TextChanged;
      this.taskLookupTreeView.KeyUp -= TaskLookupTreeView_KeyUp;
      this.taskLookupTreeView.SelectedItemChanged -= TaskLookupTreeView_SelectedItemChanged;
    }

    /// <summary>
    /// Enter acts only when the key came from a selected TreeViewItem2 whose node is Selectable;
    /// otherwise it is ignored, with no warning.
    /// </summary>
    private void TaskLookupTreeView_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Enter)
      {
        TreeViewItem2 tvi = e.OriginalSource as TreeViewItem2;
        if ((tvi != null) && tvi.IsSelected == true)
        {
          TaskNode item = tvi.GetItem() as TaskNode;
          if ((item != null) && item.Selectable == true)
          {
            this.lookupTaskCallbackField?.Invoke(item.Task);
            this.DialogResult = true;
          }
        }
      }
    }

    /// <summary>
    /// The select button follows whether the new node is selectable, and a null selection disables
    /// it. For a selectable node the path is expanded and focus goes to the tree on a later
    /// dispatcher pass.
    /// </summary>
    private void TaskLookupTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      var taskNode = e.NewValue as TaskNode;

      if (taskNode?.Selectable == true)
      {
        this.selectButton.IsEnabled = true;
        this.taskLookupTreeView.ExpandSelectedPath();
        var treeViewItem = this.taskLookupTreeView.GetContainerFromItem(taskNode);

        if (treeViewItem != null)
        {
          treeViewItem.ExpandPath();

          var action = new Action(() =>
          {
            this.taskLookupTreeView.Focus();
          });

          this.Dispatcher.BeginInvoke(action);
        }
      }
      else
      {
        this.selectButton.IsEnabled = false;
      }
    }

    /// <summary>
    /// Sorting by TaskLevel first adds parents before their children, so FindNode can find them.
    /// Example: A (level 1, number 10), B (level 2, parent 10), C (level 2, parent 99) gives root A
    /// with child B; C is dropped because no node has number 99.
    /// </summary>
    private void ShowTasks(IEnumerable<Task> tasks)
    {
      IsBusy = false;

      foreach (Task task in tasks.OrderBy(t => t.TaskLevel).ThenBy(t => t.Sequence))
      {
        if (task.TaskLevel == 1)
        {
          TaskNodes.Add(new TaskNode(task, this.transactionType, Select));
        }
        else
        {
          var parent = FindNode(task.ParentNumber);

          if (parent != null)
          {
            parent.TaskNodes.Add(new TaskNode(task, this.transactionType, Select));
          }
        }
      }

      // Counted before the filter runs. Fewer than 30 visible nodes, for example 12, are all
      // expanded; at 30 or more none are.
      var visibleNodes = TaskNodes.Traverse(n => n.TaskNodes).Where(node => node.Visibility == Visibility.Visible);

      if (visibleNodes.Count() < 30)
      {
        foreach (TaskNode node in visibleNodes)
        {
          node.IsExpanded = true;
        }
      }

      SetFilter();

      // Queued on the dispatcher, so the requested task is selected after the tree has been built
      // and filtered.
      var action = new Action(() => SetFindNode());
      this.Dispatcher.BeginInvoke(action);
    }
  }
}
