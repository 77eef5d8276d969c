/*
 * Defines enumerations for the time and expense module, serialized by member name in the
 * time-expense data contract namespace. This DefaultView is a different type from the approval
 * DefaultView, because the namespaces differ, even though both share the name and a Rejections
 * member.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    [DataContract(Namespace = WcfNamespaces.TimeExpenseDataContractNamespace)]
    public enum DefaultView
    {
        [EnumMember]
        [DisplayAttribute(Description = "Month")]
        Month,
        [EnumMember]
        [DisplayAttribute(Description = "Week")]
        Week, 
        [EnumMember]
        [DisplayAttribute(Description = "Day")]
        Day,
        [EnumMember]
        [DisplayAttribute(Description = "Time")]
        Time,
        [EnumMember]
        [DisplayAttribute(Description = "Expense")]
        Expense,
        [EnumMember]
        [DisplayAttribute(Description = "Submit")]
        Submit,
        [EnumMember]
        [DisplayAttribute(Description = "Exceptions")]
        Rejections,
        [EnumMember]
        [DisplayAttribute(Description = "Statements")]
        Statements,
        [EnumMember]
        [DisplayAttribute(Description = "Reports")]
        Reports
    }

    /// <summary>
    /// None is the zero member, so an unassigned action reads as None rather than Import or Update.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.TimeExpenseDataContractNamespace)]
    public enum SaveStatementTransactionsAction
    {
        [EnumMember]
        None,
        [EnumMember]
        Import,
        [EnumMember]
        Update,
    }

}
