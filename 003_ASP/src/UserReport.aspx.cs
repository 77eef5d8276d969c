/*
 * Serves a time and expense report page: its markup is a fixed HTML shell with a head and one
 * empty report div, which is also stored in the inherited reportBody field. The constructor sets
 * the page's virtual path, prepares its file dependency list once per process and switches the
 * page to async mode. FrameworkInitialize then builds the control tree, attaches the shared
 * dependencies and turns on request validation. Requests arrive through the async begin/end pair
 * or the synchronous ProcessRequest, and all of them go to the base Page handling.
 */
using IxsaRen.ProjectCost.WebSuite.Web.UserReports;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP
{
    public class userreports_userreport_aspx : UserReportAspxPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpAsyncHandler, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance; it becomes true after the first constructor
        /// run, and later instances reuse the wrapped dependency list instead of building it again.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped dependency list made in the constructor; FrameworkInitialize attaches
        /// this same object to each page instance.
        /// </summary>
        private static object __fileDependencies;

        public userreports_userreport_aspx()
        {
            this.AppRelativeVirtualPath = "~/UserReports/UserReport.aspx";
            if (!__initialized)
            {
                string[] dependencies = new string[] { "~/UserReports/UserReport.aspx" };
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Async mode sends requests through the BeginProcessRequest and EndProcessRequest pair
            // below.
            this.AsyncMode = true;
        }

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(((global::System.Web.HttpContext)(this.Context)).Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(((global::System.Web.HttpContext)(this.Context)).ApplicationInstance));
            }
        }

        /// <summary>
        /// Children are added in document order (doctype and html literal, head, body opening
        /// literal, report div, closing literal), so changing the order of these calls changes the
        /// order of the rendered markup.
        /// </summary>
        private void __BuildControlTree(userreports_userreport_aspx __ctrl)
        {
            // View state is off for the page and set to Disabled by default for its children, so
            // no control here keeps state across postbacks unless it opts in itself.
            __ctrl.EnableViewState = false;
            __ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            // Culture is set before any child control is created.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang=\"en\">\r\n"));

            System.Web.UI.HtmlControls.HtmlHead __ctrl2 = this.__BuildControl__control2();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n\t<div class=\"reportContainer\">\r\n\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl reportBody;
            reportBody = this.__BuildControlreportBody();
            __parser.AddParsedSubObject(reportBody);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t</div>\r\n</body>\r\n</html>\r\n"));
        }

        /// <summary>
        /// The meta tag, title and stylesheet link are added in that order, and they render in the
        /// head in that order.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2()
        {
            System.Web.UI.HtmlControls.HtmlHead __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            __ctrl.EnableViewState = false;
            System.Web.UI.HtmlControls.HtmlMeta __ctrl3 = this.__BuildControl__control3();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.HtmlControls.HtmlTitle __ctrl4 = this.__BuildControl__control4();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.HtmlControls.HtmlLink __ctrl5 = this.__BuildControl__control5();
            __parser.AddParsedSubObject(__ctrl5);
            return __ctrl;
        }

        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3()
        {
            System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "x-ua-compatible");
            __ctrl.Content = "IE=Edge";
            return __ctrl;
        }

        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control4()
        {
            System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The text is already HTML-encoded, so the ampersand shows in the browser as a plain
            // "&".
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Time &amp; Expense Report"));
            return __ctrl;
        }

        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control5()
        {
            System.Web.UI.HtmlControls.HtmlLink __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            // The path is relative, so it resolves against the page's folder, ~/UserReports/.
            __ctrl.Href = "css/UserReport.css";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "text/css");
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("rel", "stylesheet");
            return __ctrl;
        }

        /// <summary>
        /// The div is stored in the inherited reportBody field before it returns, so the base class
        /// can reach the container it fills; the id "reportBody" and the class "report" are the
        /// hooks for the stylesheet.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlreportBody()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.reportBody = __ctrl;
            __ctrl.ID = "reportBody";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "report");
            __ctrl.EnableViewState = false;
            return __ctrl;
        }

        /// <summary>
        /// The base setup runs first, then the tree is built, then the dependencies are attached.
        /// ValidateInput runs last and marks the request collections to be checked when they are
        /// read.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return -926152584;
        }

        /// <summary>
        /// Hands the request to the Page async machinery; the IAsyncResult returned here is the one
        /// EndProcessRequest must receive.
        /// </summary>
        public virtual global::System.IAsyncResult BeginProcessRequest(HttpContext context, global::System.AsyncCallback cb, object data)
        {
            return this.AsyncPageBeginProcessRequest(context, cb, data);
        }

        public virtual void EndProcessRequest(global::System.IAsyncResult ar)
        {
            this.AsyncPageEndProcessRequest(ar);
        }

        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP
{
    using System;

    internal class FastObjectFactory_app_web_lwyqsr3n
    {
        private FastObjectFactory_app_web_lwyqsr3n()
        {
        }

        /// <summary>
        /// Each call makes a new page through the public constructor, so the path setup and the
        /// one-time dependency setup run as they do for any new instance.
        /// </summary>
        private static object Create_ASP_userreports_userreport_aspx()
        {
            return new ASP.userreports_userreport_aspx();
        }
    }
}
