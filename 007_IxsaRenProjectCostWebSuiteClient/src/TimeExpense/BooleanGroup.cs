/*
 * Declares the time and expense enums: a transaction's editing state, how much is submitted, how
 * an entry is opened, which transaction kinds to include, and the selected tab.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public enum TransactionState
    {
        Blank,
        View,
        Edit,
        Enter,
        New,
    }

    public enum SubmittedState
    {
        NoneSubmitted,
        SomeSubmitted,
        AllSubmitted,
    }

    public enum OpenType
    {
        OpenRejected,
        OpenExisting,
        NewForDate,
        NewForProjectTaskDate,
    }

    public enum IncludeTransactionType
    {
        All,
        Time,
        Expense,
    }

    public enum Tab
    {
        None,
        Month,
        Week,
        Day,
        Time,
        Expense,
        Submit,
        Rejections,
        Statements,
        Reports,
    }

    /// <summary>
    /// Has the same ten positions as Tab but starts with Main instead of None, so members with the
    /// same name have the same underlying value.
    /// </summary>
    public enum TabView
    {
        Main,
        Month,
        Week,
        Day,
        Time,
        Expense,
        Submit,
        Rejections,
        Statements,
        Reports,
    }
}
