namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using DataContracts;

    public partial class ProjectCostService : IProjectCostService
    {
    }
}
