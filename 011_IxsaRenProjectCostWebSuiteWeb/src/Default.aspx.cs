/*
 * Resolves the request's Windows identity to a project-cost login id on page load and offers it as
 * a comma-separated, URI-escaped key=value list through InitParams. InitParams holds no entries
 * until Page_Load has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public class Default : System.Web.UI.Page
    {
        private Dictionary<string, string> initParams;

        public Default()
        {
            initParams = new Dictionary<string, string>();
        }

        public string LoginUserId { get; private set; }

        public string InitParams
        {
            get
            {
                // Escaping keeps commas or equals signs inside a value from splitting the list:
                // "a,b" becomes LoginUserId=a%2Cb.
                return String.Join(",", initParams
                    .Select(p => String.Format("{0}={1}", Uri.EscapeDataString(p.Key), Uri.EscapeDataString(p.Value)))
                    .ToArray());
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null result becomes empty, so the value passed to Uri.EscapeDataString is never
            // null.
            LoginUserId = ProjectCostService.GetProjectCostUserFromWindowsIdentity(User.Identity as WindowsIdentity) ?? String.Empty;
            initParams.Add("LoginUserId", LoginUserId);
        }
    }
}
