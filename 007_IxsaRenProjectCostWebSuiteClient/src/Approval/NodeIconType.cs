using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    /// <summary>
    /// Kinds of icon a hierarchy node can show; None is zero, so it is the default.
    /// </summary>
    public enum NodeIconType
    {
        None,
        Group,
        User,
        Project,
        Task
    }
}
