namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using IxsaRen.ProjectCost.WebSuite.Client.Approval;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Routes each lookup kind to its lookup window; each callback receives the item the user
    /// picks.
    /// </summary>
    public static class Lookup
    {
        /// <summary>
        /// Prompt the right lookup and process the user's selection.
        /// </summary>
        public static void Customer(Collection<IxsaRen.ProjectCost.WebSuite.Client.Approval.Customer> customerList, string find, Action<IxsaRen.ProjectCost.WebSuite.Client.Approval.Customer> lookupCustomerCallback)
        {
            IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.LookupChildWindow2.LookupCustomer(customerList, find, lookupCustomerCallback);
        }       

        /// <summary>
        /// Prompt the right lookup and process the user's selection.
        /// </summary>
        public static void EmulateUser(Action<EmulateUser> lookupEmulateUserCallback)
        {
            IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.LookupChildWindow2.LookupEmulateUser(lookupEmulateUserCallback);
        }

        /// <summary>
        /// Prompt the right lookup and process the user's selection.
        /// </summary>
        public static void Project(TransactionType transactionType, string find, Action<Project> lookupProjectCallback)
        {
            IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.LookupChildWindow2.LookupProject(transactionType, find, lookupProjectCallback);
        }

        /// <summary>
        /// Prompt the right lookup and process the user's selection.
        /// </summary>
        public static void ReasonCode(string find, Action<IxsaRen.ProjectCost.WebSuite.DataContracts.ReasonCode> lookupReasonCodeCallback)
        {
            IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.LookupChildWindow2.LookupReasonCode(find, lookupReasonCodeCallback);
        }

        /// <summary>
        /// Prompt the right lookup and process the user's selection.
        /// </summary>
        public static void Task(string projectId, TransactionType transactionType, string find, Action<Task> lookupTaskCallback)
        {
            // With project security on, tasks come from a separate task lookup window; the
            // comparison with true also treats a null setting as off, so that case uses the
            // general lookup.
            if (App.Data.CurrentCompany.ProjectSecurityEnabled == true)
            {
                IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.TaskLookupChildWindow.LookupTask(projectId, transactionType, find, lookupTaskCallback);    
            }
            else
            {
                IxsaRen.ProjectCost.WebSuite.Client.ChildWindows.LookupChildWindow2.LookupTask(projectId, transactionType, find, lookupTaskCallback);
            }
        }
    }
}
