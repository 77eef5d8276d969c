/*
 * Wraps a Task as a node in a bindable tree used to pick a task for a time or expense transaction.
 * A node is selectable only when its task allows the node's transaction type, and its label weight
 * and colour follow that. SetFilter walks the tree bottom-up, marking a node active when its label
 * matches or a descendant matches. Visibility combines that flag with whether the node or any
 * descendant can be picked. Choosing a selectable node runs the select callback passed in by the
 * creator.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

using Visibility = System.Windows.Visibility;
using FontWeight = System.Windows.FontWeight;
using FontWeights = System.Windows.FontWeights;
using ImageSource = System.Windows.Media.ImageSource;
using Brush = System.Windows.Media.Brush;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class TaskNode : Observable
    {
        public TaskNode(Task task, TransactionType transactionType, Action select)
        {
            TaskNodes = new ObservableCollection<TaskNode>();
            this.Task = task;
            this.transactionType = transactionType;
            this.select = select;
            SelectCommand = new DelegateCommand(SelectCommand_Execute, SelectCommand_CanExecute);
        }

        #region Properties

        public DisplayBy DisplayBy
        {
            get
            {
                return displayBy;
            }
            set
            {
                // Only the label and tooltip depend on this value, so only they are announced; no
                // change is raised for DisplayBy itself.
                if (value != displayBy)
                {
                    displayBy = value;
                    OnPropertyChanged("TaskLabel");
                    OnPropertyChanged("TaskToolTip");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (value != isExpanded)
                {
                    isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Changes are ignored on a node that is not selectable, so such a node never
                // becomes selected through this setter.
                if ((value != isSelected) && (Selectable))
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool Selectable
        {
            get
            {
                // Any other transaction type makes every node unselectable.
                return ((transactionType == TransactionType.Expense) && (this.Task.ExpenseAllowed))
                    || ((transactionType == TransactionType.Time) && (this.Task.TimeAllowed));
            }
        }

        public DelegateCommand SelectCommand { get; private set; }

        public Task Task { get; private set; }

        public string TaskLabel
        {
            get
            {
                // Label and tooltip swap: by Id the label is TaskId and the tooltip is the
                // description, otherwise the reverse.
                return (displayBy == DisplayBy.Id) ? this.Task.TaskId : this.Task.TaskDescription;
            }
        }

        public FontWeight TaskLabelFontWeight
        {
            get
            {
                return Selectable ? FontWeights.ExtraBold : FontWeights.Thin;
            }
        }

        public Brush TaskLabelForeground
        {
            get
            {
                // A new brush is created on each read.
                return new SolidColorBrush(Selectable ? AppResources.BlueColor : AppResources.DimGrayColor);
            }
        }

        public ObservableCollection<TaskNode> TaskNodes { get; private set; }

        public int TaskNumber
        {
            get
            {
                return this.Task.TaskNumber;
            }
        }

        public string TaskToolTip
        {
            get
            {
                return (displayBy == DisplayBy.Id) ? this.Task.TaskDescription : this.Task.TaskId;
            }
        }

        public Visibility Visibility
        {
            get
            {
                var selectableTasks = TaskNodes.Traverse(n => n.TaskNodes).Where(node => node.Selectable);
                // Collapsed when filtered out, or when neither this node nor any node reached by
                // traversing its children can be picked, so branches with nothing to choose are
                // hidden.
                if (!isActive || (!Selectable && selectableTasks.Count() <= 0))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        #endregion

        #region Methods

        public bool SetFilter(string filter)
        {
            var filteredChild = false;
            // Every child is filtered even after one matches, so each subtree updates its own
            // active flag and Visibility.
            foreach (var taskNode in TaskNodes)
            {
                if(taskNode.SetFilter(filter))
                {
                    filteredChild = true;
                }
            }
            // Case-insensitive substring match on the current label, so the result depends on
            // DisplayBy; for example, filter "des" matches "Design". An empty or whitespace filter
            // makes every node active.
            isActive = (String.IsNullOrWhiteSpace(filter) || TaskLabel.ToLowerInvariant().Contains(filter.ToLowerInvariant())) || filteredChild;

            OnPropertyChanged("Visibility");

            return isActive;
        }

        #endregion

        #region Commands

        #region SelectCommand

        private bool SelectCommand_CanExecute()
        {
            return Selectable;
        }

        private void SelectCommand_Execute()
        {
            // CanExecute is checked again because Execute can be reached without a binding having
            // asked it first.
            if (SelectCommand == null || !SelectCommand.CanExecute()) return;
            if (select != null)
            {
                select();
            }
        }

        #endregion

        #endregion

        #region Member Variables

        /// <summary>
        /// Taken from the application setting when the node is created; later changes reach the
        /// node only through the DisplayBy property.
        /// </summary>
        private DisplayBy displayBy = App.Data.DisplayBy;
        private bool isActive = true;
        private TransactionType transactionType;

        private bool isExpanded;
        private bool isSelected;
        private Action select;

        #endregion
    }
}
