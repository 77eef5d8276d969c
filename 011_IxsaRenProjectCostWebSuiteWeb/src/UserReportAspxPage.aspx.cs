/*
 * Renders a user's time and expense report into the ReportBody element. Page_Load checks that the
 * Context query value equals a hex hash computed from the session's SessionContext. On a match it
 * builds a DataAccessContext and calls RunReport; otherwise it emits a one-second meta refresh and
 * counts attempts in Session until it gives up. RunReport validates the query parameters, runs the
 * pcwebUserReport procedure, builds an intermediate XML document from its result sets and
 * transforms it with UserReport.xslt.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.Xsl;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using Request = IxsaRen.ProjectCost.WebSuite.DataContracts.Request;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    #region Classes
    public class UserReportAspxPage : Page
    {
        /// <summary>
        /// Tracks reload attempts for one Context value across requests and is kept in
        /// Session["RetryContext"].
        /// </summary>
        private class RetryContext
        {
            public string HexHashCode { get; set; }

            public int RetryCount { get; set; }
        }
        #endregion

        #region Properties
        protected HtmlForm form1;
        protected HtmlGenericControl ReportBody;
        #endregion

        #region Methods

        private const string EndDateParameter = "EndDate";
        private const string IncludeExpenseParameter = "IncludeExpense";
        private const string IncludeTimeParameter = "IncludeTime";
        private const string ProjectIdParameter = "ProjectID";
        private const string ReportDateTimeParameter = "ReportDateTime";
        private const string StartDateParameter = "StartDate";

        protected void Page_Load(object sender, EventArgs e)
        {
            // With caching off, each meta-refresh reload reaches the server and repeats the
            // session check.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);

            var hexHashCode = Request.QueryString["Context"];
            if (hexHashCode == null)
            {
                this.ShowError("Missing Context parameter");
                return;
            }

            var retrieveContextSuccess = true;
            DataAccessContext context = null;
            var sessionContext = Session["SessionContext"] as SessionContext;
            // Each field is right-aligned in a 255-character slot before hashing, so values cannot
            // run together: company "ab" with password "c" hashes differently from "a" with "bc".
            var sessionHexHashCode = sessionContext != null
                ? string.Format("{0,255}{1,255}{2,255}{3,255}", sessionContext.CompanyId, sessionContext.LoginPassword, sessionContext.LoginUserId, sessionContext.UserId).GetHexHashCode()
                : null;
            // A missing session gives a null hash, the null-conditional comparison then yields
            // null rather than true, and control falls to the retry path.
            if (sessionHexHashCode?.Equals(hexHashCode) == true)
            {
                try
                {
                    // Substitutes an empty string when the lookup returns null.
                    var projectCostUser = ProjectCostService.GetProjectCostUserFromWindowsIdentity(this.User.Identity as WindowsIdentity) ?? string.Empty;
                    context = new DataAccessContext(sessionContext, projectCostUser);
                }
                catch (Exception ex)
                {
                    // A failure while building the context is logged and then handled like a hash
                    // mismatch, through the retry path.
                    Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}", ex.Message));
                    retrieveContextSuccess = false;
                }
            }
            else
            {
                retrieveContextSuccess = false;
            }

            if (retrieveContextSuccess)
            {
                this.RunReport(context);
                return;
            }

            var retryContext = Session["RetryContext"] as RetryContext;
            // A different Context value starts a fresh count at 1, and the same value increments
            // the stored count.
            if (retryContext == null || !retryContext.HexHashCode.Equals(hexHashCode))
            {
                retryContext = new RetryContext { HexHashCode = hexHashCode, RetryCount = 1 };
            }
            else
            {
                retryContext.RetryCount++;
            }
            // The first failure sets the count to 1, so nine reloads happen and the tenth failure,
            // at count 10, shows the error. Resetting to 1 changes the object already held in
            // Session, so the next load with the same Context counts from 2.
            if (retryContext.RetryCount > 9)
            {
                this.ShowError("Error loading report");
                retryContext.RetryCount = 1;
                return;
            }
            Session["RetryContext"] = retryContext;
            // A content of "1" reloads the same URL after one second, which sends the same Context
            // for another check.
            using (var metaRefresh = new HtmlMeta { Content = "1", HttpEquiv = "refresh" })
            {
                Header.Controls.Add(metaRefresh);
                // "Loading" has 7 characters, so padding to count + 7 adds one dot per attempt:
                // count 3 shows "Loading...".
                ReportBody.InnerHtml = "Loading".PadRight(retryContext.RetryCount + 7, '.');
            }
        }

        /// <summary>
        /// Only UserReportException is caught and shown on the page; any other exception propagates
        /// out of Page_Load.
        /// </summary>
        private void RunReport(DataAccessContext context)
        {
            var includeExpense = false;
            var includeTime = false;
            try
            {
                using (var dataAccess = new DataAccess(context))
                {
                    if (!dataAccess.Connected)
                    {
                        throw new UserReportException("Not logged on.  Please login and try again.");
                    }

                    var projectCostService = new ProjectCostService();
                    var getUserResponse = projectCostService.GetUser(new Request { Context = context });
                    if (!getUserResponse.Success)
                    {
                        throw new UserReportException("User not found");
                    }

                    // ReportDateTime is optional. A missing or unparsable value leaves
                    // DateTime.MinValue, which later selects the current time.
                    DateTime.TryParse(Request.QueryString[ReportDateTimeParameter], out var reportDateTime);
                    if (!DateTime.TryParse(Request.QueryString[StartDateParameter], out var startDate))
                    {
                        throw new UserReportException("StartDate missing or invalid");
                    }
                    if (!DateTime.TryParse(Request.QueryString[EndDateParameter], out var endDate))
                    {
                        throw new UserReportException("EndDate missing or invalid");
                    }
                    // Only a case-insensitive "yes" sets a flag; a missing parameter or any other
                    // value leaves it false.
                    if (Request.QueryString[IncludeTimeParameter]?.Equals("yes", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        includeTime = true;
                    }
                    if (Request.QueryString[IncludeExpenseParameter]?.Equals("yes", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        includeExpense = true;
                    }
                    if (!includeExpense && !includeTime)
                    {
                        throw new UserReportException("Please select Time and/or Expense.");
                    }
                    // Optional; a missing ProjectID is sent as an empty string.
                    var projectId = Request.QueryString[ProjectIdParameter];

                    // The procedure must return the time rows as its first result set and the
                    // expense rows as its second, because they are read by index below.
                    using (var sqlCommand = dataAccess.CreateSqlCommand("exec [dbo].[pcwebUserReport] @UserID, @DateBegin, @DateEnd, @ProjectIDRestriction;"))
                    {
                        sqlCommand.AddString("@UserID", 15, context.UserId);
                        sqlCommand.AddDateTime("@DateBegin", startDate);
                        sqlCommand.AddDateTime("@DateEnd", endDate);
                        sqlCommand.AddString("@ProjectIDRestriction", 20, projectId ?? string.Empty);

                        using (var sqlDataAdapter = new SqlDataAdapter(sqlCommand))
                        {
                            // The invariant locale keeps the DataSet's string comparison rules
                            // independent of the server culture.
                            using (var data = new DataSet { Locale = CultureInfo.InvariantCulture })
                            {
                                sqlDataAdapter.Fill(data);

                                // Builds a Transactions root that carries ReportDateTime,
                                // IncludeTime and IncludeExpense attributes. It holds UserName,
                                // then optional Time and Expense elements with one Transaction
                                // child per row.
                                var intermediateXml = new XmlDocument();

                                var userNodeElement = intermediateXml.CreateElement("UserName");
                                userNodeElement.InnerText = getUserResponse.User.UserName;

                                var transactionsElement = intermediateXml.CreateElement("Transactions");
                                transactionsElement.AppendChild(userNodeElement);
                                var reportDateTimeAttribute = intermediateXml.CreateAttribute(ReportDateTimeParameter);
                                var timeAttribute = intermediateXml.CreateAttribute(IncludeTimeParameter);
                                var expenseAttribute = intermediateXml.CreateAttribute(IncludeExpenseParameter);
                                // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss form, and
                                // a MinValue left by a failed parse falls back to now.
                                reportDateTimeAttribute.InnerText =
                                    reportDateTime != DateTime.MinValue
                                        ? reportDateTime.ToString("s")
                                        : DateTime.Now.ToUnspecifiedKind().ToString("s");
                                // ToYesNoString returns "Yes" or "No", which is lowered here to
                                // "yes" or "no".
                                timeAttribute.InnerText = includeTime.ToYesNoString().ToLowerInvariant();
                                expenseAttribute.InnerText = includeExpense.ToYesNoString().ToLowerInvariant();
                                transactionsElement.Attributes.Append(reportDateTimeAttribute);
                                transactionsElement.Attributes.Append(timeAttribute);
                                transactionsElement.Attributes.Append(expenseAttribute);
                                intermediateXml.AppendChild(transactionsElement);

                                if (includeTime)
                                {
                                    var timeData = data.Tables[0];
                                    var timeElement = intermediateXml.CreateElement("Time");
                                    transactionsElement.AppendChild(timeElement);
                                    timeElement.AppendDataTableRows("Transaction", timeData);
                                }
                                if (includeExpense)
                                {
                                    var expenseData = data.Tables[1];
                                    var expenseElement = intermediateXml.CreateElement("Expense");
                                    transactionsElement.AppendChild(expenseElement);
                                    expenseElement.AppendDataTableRows("Transaction", expenseData);
                                }
                                var reportXsl = new XslCompiledTransform();
                                reportXsl.Load(Server.MapPath("UserReport.xslt"));
                                using (var memoryStream = new MemoryStream())
                                {
                                    // The output is written to memory and rewound to the start, so
                                    // the reader sees the whole HTML result.
                                    reportXsl.Transform(intermediateXml.CreateNavigator(), (XsltArgumentList)null, memoryStream);
                                    memoryStream.Seek(0, SeekOrigin.Begin);
                                    var streamReader = new StreamReader(memoryStream);
                                    ReportBody.InnerHtml = streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                }
            }
            catch (UserReportException ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Replaces the whole report body with the message as a heading.
        /// </summary>
        private void ShowError(string message)
        {
            ReportBody.InnerHtml = $"<h1>{message}</h1>";
        }

        #endregion

    }
}
