/*
 * Approval setup modes. Without a converter, Newtonsoft writes these as numbers by default, so the
 * member order matters.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    public enum InitializeApprovalBy
    {
        ProjectSecurity,
        UserAndProjectSecurity,
        UserSecurity
    }
}
