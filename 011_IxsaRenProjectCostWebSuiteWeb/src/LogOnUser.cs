/*
 * Holds a logged-on user's id and name, plus a flag saying a password change is required.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
  using System.Data.SqlClient;
  using System.ServiceModel;
  using IxsaRen.ProjectCost.WebSuite.DataContracts;

  internal class LogOnUser
  {
    public string UserId { get; set; }
    public string UserName { get; set; }
    public bool MustChangePassword { get; set; }
  }
}
