/*
 * Holds the shared enumerations exchanged under the general data contract namespace: attachments,
 * cost categories, number formatting, login results, notes, pay codes and workflow. Each value
 * serializes by its member name because of EnumMember. Members get implicit numbers from zero in
 * declaration order, so reordering changes any stored numbers and renaming changes the wire name.
 * The Display descriptions give labels for the user settings that carry them.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum AttachmentChangeType
    {
        [EnumMember]
        Update,
        [EnumMember]
        Delete
    }

    /// <summary>
    /// Invalid is member zero, so a CostCategory field that is never assigned reads as Invalid
    /// rather than None.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum CostCategory
    {
        [EnumMember]
        Invalid,
        [EnumMember]
        None,
        [EnumMember]
        Labor,
        [EnumMember]
        Subcontract,
        [EnumMember]
        Purchase,
        [EnumMember]
        Material,
        [EnumMember]
        Equipment,
        [EnumMember]
        Adjustment
    }

    /// <summary>
    /// DecimalSymbol and ThousandsSymbol share Space, Period and Comma by name, but they are
    /// separate types with one differing fourth member. A value moves between them safely only by
    /// name, not by casting its number.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum DecimalSymbol
    {
        [EnumMember]
        Space,
        [EnumMember]
        Period,
        [EnumMember]
        Comma,
        [EnumMember]
        Dollar,
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum DefaultDisplayBy
    {
        [EnumMember]
        [Display(Description = "ID")]
        Id,
        [EnumMember]
        [Display(Description = "Description / Name")]
        Description,
    }

    /// <summary>
    /// Ok is member zero, so a LoginStatus left unassigned reads as a successful login.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum LoginStatus
    {
        [EnumMember]
        Ok,
        [EnumMember]
        InvalidCredentials,
        [EnumMember]
        UserNotAllowed,
        [EnumMember]
        MustChangePassword,
        [EnumMember]
        ChangePasswordError,
        [EnumMember]
        LockedOut,
        [EnumMember]
        NoValidCompanies,
        [EnumMember]
        NotRegistered,
        [EnumMember]
        UnexpectedError
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum NoteOperation
    {
        [EnumMember]
        None,
        [EnumMember]
        Save,
        [EnumMember]
        Delete
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum PayCodeSource
    {
        [EnumMember]
        None,
        [EnumMember]
        PC,
        [EnumMember]
        UPR
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum ReasonAction
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Edited,
        [EnumMember]
        Rejected,
        [EnumMember]
        Resubmitted,
        [EnumMember]
        Unapproved,
        [EnumMember]
        BillingExcluded,
        [EnumMember]
        Deleted
    }

    /// <summary>
    /// The members run from Sunday at 0 to Saturday at 6, the same order and numbers as
    /// System.DayOfWeek, so a cast between the two keeps the day.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum StartOfWeek
    {
        [EnumMember]
        Sunday,
        [EnumMember]
        Monday,
        [EnumMember]
        Tuesday,
        [EnumMember]
        Wednesday,
        [EnumMember]
        Thursday,
        [EnumMember]
        Friday,
        [EnumMember]
        Saturday,
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum ThousandsSymbol
    {
        [EnumMember]
        Space,
        [EnumMember]
        Period,
        [EnumMember]
        Comma,
        [EnumMember]
        Apostrophe,
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum TransactionType
    {
        [EnumMember]
        None,
        [EnumMember]
        Time,
        [EnumMember]
        Expense
    }

    /// <summary>
    /// Unknown is the zero member, so it is the value of any UserType that is never assigned.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum UserType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        GP,
        [EnumMember]
        PC
    }

    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum WebSuiteModule
    {
        [EnumMember]
        [Display(Description = "Time & Expense")]
        TimeExpense,
        [EnumMember]
        [Display(Description = "Approval")]
        Approval,
    }

    /// <summary>
    /// NotSet is zero, so a new status reads as NotSet until it is assigned. Submitted is 1 and
    /// Completed is 6, and that order matters wherever the numbers are stored or compared.
    /// </summary>
    [DataContract(Namespace = WcfNamespaces.DataContractNamespace)]
    public enum WorkflowStatus
    {
        [EnumMember]
        NotSet,
        [EnumMember]
        Submitted,
        [EnumMember]
        Rejected,
        [EnumMember]
        Resubmitted,
        [EnumMember]
        Approved,
        [EnumMember]
        NotRequired,
        [EnumMember]
        Completed
   }
}
