using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// A value to be used by a Control (currently LookupControl and LookupComboBox) to display a ValueText and CaptionText
    /// Contains both values, and the original item (normally a child control in a collection) from which the created LookupItem derives
    /// </summary>
    public class LookupItem
    {
        /// <summary>
        /// The constructor is private, so items are created only by the AddLookupItems overloads.
        /// The columns start as empty strings and are then overwritten with source values, which
        /// may be null.
        /// </summary>
        private LookupItem()
        {
            this.LookupColumn1 = string.Empty;
            this.LookupColumn2 = string.Empty;
        }

        public string LookupColumn1 { get; private set; }
        public string LookupColumn2 { get; private set; }
        /// <summary>
        /// This keeps a reference to the source object, so a selection can be mapped back to the
        /// customer, project, task, reason code or user it came from.
        /// </summary>
        public object OriginalLookupItem { get; private set; }

        #region AddLookupItems

        /// <summary>
        /// Adds the customerList in to a Collection of LookupItems
        /// Intended to be used with Lookup Controls (LookupComboBox and LookupControl)
        /// </summary>
        /// <param name="lookupItems"></param>
        /// <param name="customerList"></param>
        public static void AddLookupItems(Collection<LookupItem> lookupItems, IEnumerable<Approval.Customer> customerList)
        {
            if (lookupItems == null)
            {
                throw new ArgumentNullException("lookupItems");
            }

            if (customerList == null)
            {
                throw new ArgumentNullException("customerList");
            }

            // The target is emptied first, so each call replaces its contents rather than
            // appending to them. The source order is kept. The argument checks run before the
            // clear, so a null source leaves the existing items untouched.
            lookupItems.Clear();
            foreach (var item in customerList)
            {
                var lookupItem = new LookupItem();
                lookupItem.LookupColumn1 = item.CustomerId;
                lookupItem.LookupColumn2 = item.CustomerName;
                lookupItem.OriginalLookupItem = item;

                lookupItems.Add(lookupItem);
            }
        }

        /// <summary>
        /// Adds the emulateUsers in to a Collection of LookupItems
        /// Intended to be used with Lookup Controls (LookupComboBox and LookupControl)
        /// </summary>
        /// <param name="lookupItems"></param>
        /// <param name="emulateUsers"></param>
        public static void AddLookupItems(Collection<LookupItem> lookupItems, IEnumerable<DataContracts.TimeExpense.EmulateUser> emulateUsers)
        {
            if (lookupItems == null)
            {
                throw new ArgumentNullException(nameof(lookupItems));
            }

            if (emulateUsers == null)
            {
                throw new ArgumentNullException(nameof(emulateUsers));
            }

            // Emulated users use the same replace-not-append rule as the other lists, with UserId
            // shown in the first column.
            lookupItems.Clear();
            foreach (var item in emulateUsers)
            {
                var lookupItem = new LookupItem();
                lookupItem.LookupColumn1 = item.UserId;
                lookupItem.LookupColumn2 = item.UserName; 
                lookupItem.OriginalLookupItem = item;

                lookupItems.Add(lookupItem);
            }
        }

        /// <summary>
        /// Adds the projects in to a Collection of LookupItems
        /// Intended to be used with Lookup Controls (LookupComboBox and LookupControl)
        /// </summary>
        /// <param name="lookupItems"></param>
        /// <param name="transactionType"></param>
        /// <param name="projects"></param>
        public static void AddLookupItems(Collection<LookupItem> lookupItems, TransactionType transactionType, IEnumerable<Project> projects)
        {
            if (lookupItems == null)
            {
                throw new ArgumentNullException("lookupItems");
            }

            if (projects == null)
            {
                throw new ArgumentNullException("projects");
            }

            lookupItems.Clear();
            // TransactionType.None turns the filter off and lists every project. Any other value
            // keeps only the projects for which Allowed returns true.
            foreach (var item in projects.Where(p => transactionType == TransactionType.None || p.Allowed(transactionType)))
            {
                var lookupItem = new LookupItem();
                lookupItem.LookupColumn1 = item.ProjectId;
                lookupItem.LookupColumn2 = item.ProjectDescription;
                lookupItem.OriginalLookupItem = item;

                lookupItems.Add(lookupItem);
            }
        }

        /// <summary>
        /// Adds the reasonCodes in to a Collection of LookupItems
        /// Intended to be used with Lookup Controls (LookupComboBox and LookupControl)
        /// </summary>
        /// <param name="lookupItems"></param>
        /// <param name="reasonCodes"></param>
        public static void AddLookupItems(Collection<LookupItem> lookupItems, IEnumerable<DataContracts.ReasonCode> reasonCodes)
        {
            if (lookupItems == null)
            {
                throw new ArgumentNullException("lookupItems");
            }

            if (reasonCodes == null)
            {
                throw new ArgumentNullException("reasonCodes");
            }

            lookupItems.Clear();
            foreach (var item in reasonCodes)
            {
                var lookupItem = new LookupItem();
                lookupItem.LookupColumn1 = item.ReasonCodeId;
                lookupItem.LookupColumn2 = item.ReasonCodeDescription;
                lookupItem.OriginalLookupItem = item;

                lookupItems.Add(lookupItem);
            }
        }

        /// <summary>
        /// Adds the tasks in to a Collection of LookupItems, in order by TaskId
        /// Intended to be used with Lookup Controls (LookupComboBox and LookupControl)
        /// </summary>
        /// <param name="lookupItems"></param>
        /// <param name="transactionType"></param>
        /// <param name="tasks"></param>
        public static void AddLookupItems(Collection<LookupItem> lookupItems, TransactionType transactionType, IEnumerable<Task> tasks)
        {
            if (lookupItems == null)
            {
                throw new ArgumentNullException("lookupItems");
            }

            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }

            lookupItems.Clear();
            // Unlike projects, None matches neither branch here, so it produces an empty list. The
            // only types that include tasks are Expense and Time. OrderBy is stable, so tasks with
            // equal TaskId keep their source order.
            var orderedTasks = tasks
                .Where(task => (transactionType == TransactionType.Expense && task.ExpenseAllowed) || 
                    (transactionType == TransactionType.Time && task.TimeAllowed))
                .OrderBy(task => task.TaskId);
            // The query runs lazily during this loop, after Clear. If tasks is the target
            // collection itself, it is already empty by this point.
            foreach (var item in orderedTasks)
            {
                var lookupItem = new LookupItem();
                lookupItem.LookupColumn1 = item.TaskId;
                lookupItem.LookupColumn2 = item.TaskDescription;
                lookupItem.OriginalLookupItem = item;

                lookupItems.Add(lookupItem);
            }
        }
        #endregion AddLookupItems
    }
}
