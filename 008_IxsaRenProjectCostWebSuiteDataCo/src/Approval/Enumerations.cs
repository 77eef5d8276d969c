/*
 * Defines the enumerations that the approval contracts exchange over WCF, all in the approval data
 * contract namespace. Because of the DataContract and EnumMember attributes, the serializer writes
 * each value by its member name. The Display descriptions hold the label text for the setting
 * choices. No member sets an explicit number, so each takes its position starting from zero, and
 * the first member is the value a field gets when it is never assigned.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    /// <summary>
    /// An ApprovalState field that is never set reads as None, because None is the zero member.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum ApprovalState
    {
        [EnumMember]
        None,
        [EnumMember]
        Approved,
        [EnumMember]
        Rejected,
        [EnumMember]
        Unapproved,
        [EnumMember]
        BillingExcluded
    }

    /// <summary>
    /// Both is member zero, so an unassigned setting means cost and billing together.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultApproveBy
    {
        [EnumMember]
        [Display(Description = "Cost & Billing")]
        Both,
        [EnumMember]
        [Display(Description = "Cost Only")]
        Cost,
        [EnumMember]
        [Display(Description = "Billing Only")]
        Billing
    }

    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultIncludeTransactionType
    {
        [EnumMember]
        [Display(Description = "All Transactions")]
        All,
        [EnumMember]
        [Display(Description = "Time Transactions")]
        Time,
        [EnumMember]
        [Display(Description = "Expense Transactions")]
        Expense
    }

    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultIncludeApprovalType
    {
        [EnumMember]
        [Display(Description = "All Transactions")]
        All,
        [EnumMember]
        [Display(Description = "Approved Transactions")]
        Approved,
        [EnumMember]
        [Display(Description = "Unapproved Transactions")]
        Unapproved 
    }

    /// <summary>
    /// Unlike the other include settings, this one has Resubmitted as its zero member rather than
    /// All, so an unassigned field filters to resubmitted items.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultIncludeRejectionType
    {
        [EnumMember]
        [Display(Description = "Resubmitted Transactions")]
        Resubmitted,
        [EnumMember]
        [Display(Description = "Rejected Transactions")]
        Rejected,
        [EnumMember]
        [Display(Description = "All Transactions")]
        All,
    }

    /// <summary>
    /// Rejections has the description "Exceptions", so the shown label and the member name differ.
    /// Renaming the member would change its serialized name, while editing the description would
    /// not.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultView
    {
        [EnumMember]
        [Display(Description = "Approval")]
        Approval,
        [EnumMember]
        [Display(Description = "Invoice")]
        Invoice,
        [EnumMember]
        [Display(Description = "Exceptions")]
        Rejections,
        [EnumMember]
        [Display(Description = "Review Approved")]
        ReviewApproved
    }

    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum DefaultViewRejectionBy
    {
        [EnumMember]
        [Display(Description = "My Exceptions")]
        Mine,
        [EnumMember]
        [Display(Description = "All Exceptions")]
        All,
    }
    
    /// <summary>
    /// Each member picks the key a transaction lookup is made by. A new member also needs
    /// EnumMember, or the serializer cannot send it.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum GetTransactionBy
    {
        [EnumMember]
        ApprovalTaskNumber,
        [EnumMember]
        ApprovalUserNumber,
        [EnumMember]
        CustomerNumber,
        [EnumMember]
        Rejection,
        [EnumMember]
        ReviewApprovedTaskNumber,
        [EnumMember]
        ReviewApprovedUserNumber,
    }

    [DataContract(Namespace = WcfNamespaces.ApprovalDataContractNamespace)]
    public enum HierarchyType
    {
        [EnumMember]
        [Display(Description = "Group / User")]
        User,
        [EnumMember]
        [Display(Description = "Project / Task")]
        Task
    }
}
