namespace IxsaRen.ProjectCost.WebSuite.Reporting.Models
{
    /// <summary>
    /// A web suite user as Sql\GetProjectCostUser.sql and Sql\GetWindowsLoginUser.sql read it.
    /// </summary>
    public class LoginUser
    {
        public string UserId { get; set; }
        public string EncryptedPassword { get; set; }
        public string DefaultCompany { get; set; }
    }
}
