namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// Enum UserDefaultTypeTimeExpense
    /// </summary>
    public enum UserDefaultTypeTimeExpense
    {
        /// <summary>
        /// The default start of week
        /// </summary>
        DefaultStartOfWeek,

        /// <summary>
        /// The default submit show billing description
        /// </summary>
        DefaultSubmitShowBillingDescription,

        /// <summary>
        /// The default view
        /// </summary>
        DefaultView,

        /// <summary>
        /// The save and new billing description
        /// </summary>
        SaveAndNewBillingDescription,

        /// <summary>
        /// The save and new credit card
        /// </summary>
        SaveAndNewCreditCard,

        /// <summary>
        /// The save and new currency
        /// </summary>
        SaveAndNewCurrency,

        /// <summary>
        /// The save and new pay code
        /// </summary>
        SaveAndNewPayCode,

        /// <summary>
        /// The save and new project
        /// </summary>
        SaveAndNewProject,

        /// <summary>
        /// The save and new purchase tax
        /// </summary>
        SaveAndNewPurchaseTax,

        /// <summary>
        /// The save and new sub cost category
        /// </summary>
        SaveAndNewSubCostCategory,

        /// <summary>
        /// The save and new task
        /// </summary>
        SaveAndNewTask,

        /// <summary>
        /// The save and new transaction description
        /// </summary>
        SaveAndNewTransactionDescription,

        /// <summary>
        /// The save and new user defined currency1
        /// </summary>
        SaveAndNewUserDefinedCurrency1,

        /// <summary>
        /// The save and new user defined currency2
        /// </summary>
        SaveAndNewUserDefinedCurrency2,

        /// <summary>
        /// The save and new user defined date1
        /// </summary>
        SaveAndNewUserDefinedDate1,

        /// <summary>
        /// The save and new user defined date2
        /// </summary>
        SaveAndNewUserDefinedDate2,

        /// <summary>
        /// The save and new user defined string1
        /// </summary>
        SaveAndNewUserDefinedString1,

        /// <summary>
        /// The save and new user defined string2
        /// </summary>
        SaveAndNewUserDefinedString2
    }
}
