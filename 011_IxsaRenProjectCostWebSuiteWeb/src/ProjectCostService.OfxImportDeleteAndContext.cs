/*
 * Time-and-expense service operations: one turns an uploaded OFX bank statement into
 * StatementTransaction records, another deletes a transaction and then its attachments, and
 * internal helpers build the caller's data access context and map a Windows identity to a login
 * user. Each public operation has the same shape: it rejects a null request, builds a
 * DataAccessContext from the request's Context, does the database work inside a try, and turns
 * login, SQL and other exceptions into failure responses instead of letting them escape. OFX
 * import first detects the major version from the header lines. It then converts SGML (version 1)
 * to XML or loads XML (version 2) directly, and passes the XML to a SQL command that returns one
 * row per transaction. The Windows identity lookup caches its result in the HTTP session, keyed by
 * the user's SID string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Web;
using System.Xml;
using System.Collections.ObjectModel;
using System.ServiceModel.Activation;
using Sgml;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Net.NetworkInformation;
using System.DirectoryServices.AccountManagement;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public partial class ProjectCostService : IProjectCostService
    {
        //  //  //  //  //  //  //  //  //  //  //  //  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -
        //  public //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //  //
        //  //  //  //  //  //  //  //  //  //  //  //  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -  -

        /// <summary>
        ///     Converts an OFX document to StatementTransactions.
        /// </summary>
        /// <param name="convertOfxToStatementTransactionsRequest">The ConvertOfxToStatementTransactionsRequest object containing the OFX document.</param>
        /// <returns>
        /// A GetStatementTransactionsResponse object containing the StatementTransactions and the success status.
        /// </returns>
        public GetStatementTransactionsResponse TimeExpense_ConvertOfxToStatementTransactions(
            ConvertOfxToStatementTransactionsRequest convertOfxToStatementTransactionsRequest
            )
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            // A null request is logged with the raw incoming message and answered with a failure
            // response. This return and the context failure below happen before the try, so no End
            // entry is logged for them.
            if (convertOfxToStatementTransactionsRequest == null)
            {
                Log.Warn(
                    MethodBase.GetCurrentMethod(),
                    string.Format(
                        "ConvertOfxToStatementTransactionsRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage
                        ));
                return new GetStatementTransactionsResponse("ConvertOfxToStatementTransactionsRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                // Throws for a missing or unsupported context (see GetDataAccessContext); any
                // exception here becomes a Context error response carrying the exception message.
                dataAccessContext = GetDataAccessContext(convertOfxToStatementTransactionsRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(
                    MethodBase.GetCurrentMethod(),
                    string.Format(
                        "Context error: {0}\r\n{1}",
                        ex.Message,
                        OperationContext.Current.RequestContext.RequestMessage
                        ));
                return new GetStatementTransactionsResponse(
                    string.Format("Context error: {0}", ex.Message)
                    );
            }

            try
            {
                // The user record is needed later for NegativeExpenseAllowed, so a failed lookup
                // ends the call with the lookup's own message.
                GetUserResponse getUserResponse = GetUser(new Request { Context = dataAccessContext });
                if (!getUserResponse.Success)
                {
                    return new GetStatementTransactionsResponse(getUserResponse.Message);
                }

                Collection<StatementTransaction> statementTransactions = new Collection<StatementTransaction>();

                string ofxDocument = convertOfxToStatementTransactionsRequest.OfxDocument;

                // The command and its DataAccess are disposed when the block exits, including on
                // the early returns inside it.
                using (DataAccess dataAccess = new DataAccess(dataAccessContext))
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(TimeExpense.Sql.ConvertXmlToStatementTransactions))
                {
                    XmlDocument ofxXmlDocument = null;

                    switch (GetOfxVersionMajor(ofxDocument))
                    {
                        case 1:
                            // Version 1 is SGML with a plain-text header before the <OFX> tag. The
                            // reader is first positioned at that tag to skip the header, and the
                            // rest is converted to an XmlDocument.
                            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(ofxDocument)))
                            using (StreamReader streamReader = new StreamReader(memoryStream))
                            {
                                FindStartOfSgml(streamReader);
                                ofxXmlDocument = ConvertSgmlToXml(streamReader);
                            }
                            break;

                        case 2:
                            // Version 2 is already XML. Clearing XmlResolver keeps LoadXml from
                            // fetching external DTDs or entities.
                            ofxXmlDocument = new XmlDocument();
                            ofxXmlDocument.XmlResolver = null;
                            ofxXmlDocument.LoadXml(convertOfxToStatementTransactionsRequest.OfxDocument);
                            break;

                        default:
                            // GetOfxVersionMajor returns 0 when neither header form appears in the
                            // first ten lines.
                            return new GetStatementTransactionsResponse("Not a valid OFX document (1)");
                    }

                    if (ofxXmlDocument == null)
                    {
                        return new GetStatementTransactionsResponse("Not a valid OFX document (2)");
                    }
                    
                    // The command receives the whole normalized document as text plus the user's
                    // permission for credits; each returned row is then read by the column names
                    // below.
                    sqlCommand.AddString("@Xml", -1, ofxXmlDocument.OuterXml);
                    sqlCommand.AddBoolean("@CreditsAllowed", getUserResponse.User.NegativeExpenseAllowed);
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            // BillingDescription feeds three properties: it is kept unchanged as
                            // both BillingDescription and OriginalDescription, and passed through
                            // ToTransactionDescription for TransactionDescription. IsUserImported
                            // is always true, and UserId comes from the context, not from the row.
                            StatementTransaction statementTransaction = new StatementTransaction
                                {
                                    AccountType = sqlDataReader.GetString("AccountType"),
                                    BillingDescription = sqlDataReader.GetString("BillingDescription"),
                                    FinancialInstitution = sqlDataReader.GetString("FinancialInstitution"),
                                    IsCredit = sqlDataReader.GetBoolean("IsCredit"),
                                    IsDuplicate = sqlDataReader.GetBoolean("IsDuplicate"),
                                    IsUserImported = true,
                                    Last4 = sqlDataReader.GetString("Last4"),
                                    OriginalDescription = sqlDataReader.GetString("BillingDescription"),
                                    PostedDate = sqlDataReader.GetDateTime("PostedDate"),
                                    TransactionAmount = sqlDataReader.GetDecimal("TransactionAmount"),
                                    TransactionDate = sqlDataReader.GetDateTime("TransactionDate"),
                                    TransactionDescription = sqlDataReader.GetString("BillingDescription").ToTransactionDescription(),
                                    TransactionId = sqlDataReader.GetString("TransactionID"),
                                    TransactionIdHash = sqlDataReader.GetString("TransactionIDHash"),
                                    TransactionType = sqlDataReader.GetString("TransactionType"),
                                    UserId = dataAccessContext.UserId
                                };
                            statementTransactions.Add(statementTransaction);
                        }
                    }
                }

                // When the command returns no rows, the response is still a success, carrying an
                // empty collection.
                return new GetStatementTransactionsResponse(statementTransactions);
            }
            catch (LoginFailedException)
            {
                // dataAccessContext is definitely assigned here, because the earlier context step
                // returns on any failure.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
                return new GetStatementTransactionsResponse("Database connection failed");
            }
            catch (SqlException exSql)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", exSql, dataAccessContext.LoginUserId);
                // SqlErrors turns the SQL error number into the response message.
                return new GetStatementTransactionsResponse(SqlErrors.GetMessage(exSql.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
                // This also covers failures from SGML conversion, such as a text node with no
                // value or a converted document with no root element.
                return new GetStatementTransactionsResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Reads OFX SGML with SgmlReader using the OFX DTD held in resources, and rewrites it as
        /// well-formed XML through an XmlTextWriter into a memory stream. That stream is then
        /// loaded into an XmlDocument with no resolver.
        /// </summary>
        private static XmlDocument ConvertSgmlToXml(TextReader sgmlTextReader)
        {
            using (SgmlReader sgmlReader = new SgmlReader())
            {
                sgmlReader.InputStream = sgmlTextReader;
                sgmlReader.DocType = "OFX";
                using (StringReader stringReader = new StringReader(Resources.OFX160))
                {
                    // The DTD is parsed from the resource text under the document type name OFX,
                    // not fetched from a location.
                    sgmlReader.Dtd = SgmlDtd.Parse(
                        null,
                        "OFX",
                        stringReader,
                        null,
                        sgmlReader.WebProxy,
                        null
                        );
                }
                using (StringWriter stringWriter = new StringWriter())
                using (MemoryStream memoryStream = new MemoryStream())
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    // lastNode holds the name of the most recently opened element. stackNode holds
                    // names of elements that were closed early, right after their text, so that
                    // their later end events are not written a second time.
                    object lastNode = null;
                    Stack<object> stackNode = new Stack<object>();
                    while (sgmlReader.Read())
                    {
                        switch (sgmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                lastNode = sgmlReader.LocalName;
                                xmlTextWriter.WriteStartElement(sgmlReader.LocalName);
                                break;

                            case XmlNodeType.Text:
                                if (!string.IsNullOrEmpty(sgmlReader.Value))
                                {
                                    // Text is trimmed, and the element that owns it is closed at
                                    // once unless it is MSGBODY. Example: for <STATUS><CODE>0 the
                                    // writer emits <CODE>0</CODE> and pushes CODE; if the reader
                                    // then reports the end of CODE, that entry is popped instead
                                    // of closing STATUS.
                                    xmlTextWriter.WriteString(sgmlReader.Value.Trim());
                                    // Push only if the node is not intended for "plain text" user defined content
                                    if (lastNode != null && !lastNode.Equals("MSGBODY"))
                                    {
                                        xmlTextWriter.WriteEndElement();
                                        stackNode.Push(lastNode);
                                    }
                                }
                                else
                                {
                                    // A text node with an empty value aborts the whole conversion.
                                    throw new InvalidOperationException("text value is missing");
                                }
                                break;

                            // Both sides of the stack check are typed object, so the comparison is
                            // between references.
                            case XmlNodeType.EndElement:
                                // If we have item on the stack and it matches the name of the ending node: the node is already closed  
                                if (stackNode.Count > 0 && stackNode.Peek() == (object)sgmlReader.LocalName)
                                {
                                    stackNode.Pop();
                                }
                                // Default node that has to be closed
                                else
                                {
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                        }
                    }
                    // Flushing before the rewind moves all buffered XML into the memory stream, so
                    // the load starts from byte 0 with the complete document.
                    xmlTextWriter.Flush();

                    memoryStream.Seek(0, SeekOrigin.Begin);

                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    // If nothing was written, for example when no <OFX tag was found, Load throws
                    // because there is no root element.
                    xmlDocument.Load(memoryStream);

                    return xmlDocument;
                }
            }
        }

        /// <summary>
        /// Moves the reader to just before the first "&lt;OFX" in the stream, so that SGML parsing
        /// skips the header lines. If the text never appears, the reader is left at end of stream.
        /// </summary>
        private static void FindStartOfSgml(StreamReader streamReader)
        {
            int i = 0;

            int c;
            Queue<char> buffer = new Queue<char>(4);
            // One read, then a rewind and DiscardBufferedData, puts the reader back at the start
            // of the underlying stream with an empty buffer.
            streamReader.Read();
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            streamReader.DiscardBufferedData();
            while ((c = streamReader.Read()) != -1)
            {
                i++; // Increment for rollback at end
                // buffer is a sliding window over the last four characters read, and i counts
                // every character read so far.
                buffer.Enqueue((char)c);
                if (buffer.Count > 4)
                {
                    buffer.Dequeue();
                }
                if (new string(buffer.ToArray()) == "<OFX")
                {
                    // On a match, the reader is rewound and re-reads i - 4 characters rather than
                    // seeking by byte offset, because i counts characters and a UTF-8 character
                    // can span several bytes. Example: a match after i = 120 characters skips 116,
                    // so the next Read returns '<'.
                    streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
                    streamReader.DiscardBufferedData();
                    for (int j = 0; j < i - 4; j++)
                    {
                        streamReader.Read();
                    }
                    break;
                }
            }
        }

        private static int GetOfxVersionMajor(string ofxDocument)
        {
            int lineCount = 0;
            bool ofxHeaderOneSeen = false;
            bool dataOfxSgmlSeen = false;
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(ofxDocument)))
            using (TextReader textReader = new StreamReader(memoryStream))
            {
                string line;
                while ((line = textReader.ReadLine()) != null)
                {
                    // Reading an eleventh line stops the scan, so header markers placed below line
                    // ten give 0.
                    if (++lineCount > 10)
                        break;

                    if (line.Contains("<?OFX") && line.Contains("OFXHEADER=\"200\""))
                        return 2;
                    if (line.Contains("OFXHEADER:100"))
                        ofxHeaderOneSeen = true;
                    else if (line.Contains("DATA:OFXSGML"))
                        dataOfxSgmlSeen = true;

                    if (ofxHeaderOneSeen == true && dataOfxSgmlSeen == true)
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        ///     Deletes the specified transaction.
        /// </summary>
        /// <param name="deleteTransactionRequest">The DeleteTransactionRequest object containing the transaction number, reason code, and reason note.</param>
        /// <returns>
        /// A Response object containing the success status.
        /// </returns>
        public Response TimeExpense_DeleteTransaction(DeleteTransactionRequest deleteTransactionRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            // Same null and context handling as the OFX import: a failure response, with no End
            // log entry.
            if (deleteTransactionRequest == null)
            {
                Log.Warn(
                    MethodBase.GetCurrentMethod(),
                    string.Format(
                        "DeleteTransactionRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage
                        ));
                return new Response("DeleteTransactionRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                dataAccessContext = GetDataAccessContext(deleteTransactionRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(
                    MethodBase.GetCurrentMethod(),
                    string.Format(
                        "Context error: {0}\r\n{1}",
                        ex.Message,
                        OperationContext.Current.RequestContext.RequestMessage
                        ));
                return new Response(
                    string.Format("Context error: {0}", ex.Message)
                    );
            }

            try
            {
                using (DataAccess dataAccess = new DataAccess(dataAccessContext))
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(TimeExpense.Sql.DeleteTransaction))
                {
                    sqlCommand.AddInt("@TransactionNumber", deleteTransactionRequest.TransactionNumber);
                    sqlCommand.AddString("ReasonCodeID", 20, deleteTransactionRequest.ReasonCodeId);
                    // The note is reduced to CR line endings and cut to 264 characters, matching
                    // the declared parameter size.
                    sqlCommand.AddString(
                        "@ReasonNote", 
                        264, 
                        deleteTransactionRequest.ReasonNote                            
                            .ReplaceLineEndings(LineEnding.Cr)
                            .Truncate(264)
                        );
                    sqlCommand.AddInt(
                        "@RespondToMessageNumber",
                        deleteTransactionRequest.RespondToMessageNumber
                        );
                    // @Error and @ErrorMessage are added without values and read back after
                    // execution, so the command reports its own failure through them rather than
                    // by throwing.
                    sqlCommand.AddBoolean("@Error");
                    sqlCommand.AddString("@ErrorMessage", 255);
                    sqlCommand.ExecuteNonQuery();

                    // Attachments are removed through ChangeAttachments, with the same context,
                    // only after the database delete reports no error. If that step fails, the
                    // delete has already run and the response carries the attachment error.
                    if (sqlCommand.GetBoolean("@Error") == false)
                    {
                        ChangeAttachmentsRequest changeAttachmentsRequest = new ChangeAttachmentsRequest
                        {
                            Context = dataAccessContext,
                            DeleteAllAttachments = true,
                            TransactionNumber = deleteTransactionRequest.TransactionNumber
                        };
                        Response changeAttachmentResponse = ChangeAttachments(changeAttachmentsRequest);
                        if (!changeAttachmentResponse.Success)
                        {
                            return new Response(string.Format("Error deleting attachments: {0}", changeAttachmentResponse.Message));
                        }
                        return new Response();
                    }
                    else
                    {
                        // A null message falls back to fixed text, so the failure response always
                        // carries a reason.
                        string message = sqlCommand.GetString("@ErrorMessage") ?? "DeleteTransaction(): Sql - unexpected error";
                        Log.Warn(
                            MethodBase.GetCurrentMethod(),
                            message,
                            dataAccessContext.LoginUserId
                            );
                        return new Response(message);
                    }
                }
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
                return new Response("Database connection failed");
            }
            catch (SqlException exSql)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", exSql, dataAccessContext.LoginUserId);
                return new Response(SqlErrors.GetMessage(exSql.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
                return new Response("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Maps an authenticated, non-anonymous, non-guest Windows identity to a login user id, or
        /// returns null. The result is cached in the HTTP session under the SID string, so an
        /// active session is needed. Only non-null results are cached, so a miss repeats the
        /// directory and database lookups on every call.
        /// </summary>
        internal static string GetProjectCostUserFromWindowsIdentity(WindowsIdentity windowsIdentity)
        {
            string loginUserId = null;
            if (windowsIdentity != null &&
                windowsIdentity.IsAuthenticated &&
                windowsIdentity != null && windowsIdentity.IsAnonymous == false &&
                windowsIdentity != null && windowsIdentity.IsGuest == false)
            {
                // WindowsIdentity.User is a SID (S-1-xxx-xxxxxxxxxx-yyyyyyy-zzzz)
                string machine = null;
                string ourSid = null;
                string sid = windowsIdentity.User.Value;
                string userSid = null;

                // A cached id for this SID is returned at once, with no directory or database
                // access.
                loginUserId = HttpContext.Current.Session[sid] as string;
                if (loginUserId != null)
                {
                    return loginUserId;
                }

                // A non-empty DNS domain name selects Active Directory: machine becomes the domain
                // entry's GUID and userSid the user's GUID, both in the braced "B" format.
                if (string.IsNullOrWhiteSpace(IPGlobalProperties.GetIPGlobalProperties().DomainName) == false)
                {
                    try
                    {
                        using (System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain())
                        using (PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domain.Name))
                        using (System.DirectoryServices.DirectoryEntry directoryEntry = domain.GetDirectoryEntry())
                        using (UserPrincipal userPrincipal = UserPrincipal.FindByIdentity(principalContext, IdentityType.Sid, sid))
                        {
                            machine = directoryEntry.Guid.ToString("B");
                            if (userPrincipal != null && userPrincipal.Guid.HasValue)
                            {
                                userSid = userPrincipal.Guid.Value.ToString("B");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any directory failure ends the lookup with null rather than an
                        // exception.
                        Log.Warn(MethodBase.GetCurrentMethod(), "Error retrieving AD domain info", ex);
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        // With no domain name, the local machine store is used: machine is the
                        // context name and userSid is the SID string itself.
                        using (PrincipalContext principalContext = new PrincipalContext(ContextType.Machine, Environment.MachineName))
                        using (UserPrincipal userPrincipal = UserPrincipal.FindByIdentity(principalContext, IdentityType.Sid, sid))
                        {
                            machine = principalContext.Name;
                            if (userPrincipal != null)
                            {
                                userSid = userPrincipal.Sid.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(MethodBase.GetCurrentMethod(), "Error retrieving machine info", ex);
                        return null;
                    }
                }

                using (DataAccess dataAccess = new DataAccess())
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(
                    "select rtrim(zUserDefaultValue) from pc00490 where zUserID = '\\SYSTEM\\' and zUserDefaultType = 'WebSuite.Domain'"))
                {
                    // ourSid is the right-trimmed value stored in pc00490 for the \SYSTEM\ user
                    // and the default type WebSuite.Domain.
                    ourSid = sqlCommand.ExecuteScalar() as string;
                }

                // The lookup continues only when machine equals that stored value, ignoring case,
                // and a user was found; otherwise loginUserId stays null.
                if (machine.Equals(ourSid, StringComparison.OrdinalIgnoreCase) && string.IsNullOrWhiteSpace(userSid) == false)
                {
                    using (DataAccess dataAccess = new DataAccess())
                    using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(
                        "select @UserID = rtrim(zUserID) from pc01400 where zWindowsID = @WindowsID;"))
                    {
                        // userSid is matched against zWindowsID in pc01400, and the user id comes
                        // back through the 15-character output parameter.
                        sqlCommand.AddString("@WindowsID", 128, userSid);
                        sqlCommand.AddString("@UserID", 15);
                        sqlCommand.ExecuteNonQuery();
                        loginUserId = sqlCommand.GetString("@UserID");

                        if (loginUserId != null)
                        {
                            // A found id is cached for the SID; when none is found, any cached
                            // entry for it is removed.
                            HttpContext.Current.Session[sid] = loginUserId;
                        }
                        else
                        {
                            HttpContext.Current.Session.Remove(sid);
                        }
                    }
                }
            }
            
            return loginUserId;
        }


        /// <summary>
        /// Gets the data access context.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>DataAccessContext.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// request
        /// or
        /// request.Context
        /// </exception>
        /// <exception cref="System.ArgumentException">Context is invalid type: + request.Context.GetType().Name</exception>
        internal DataAccessContext GetDataAccessContext(Request request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (request.Context == null)
            {
                throw new ArgumentNullException(string.Format("{0}.{1}", "request", "Context"));
            }

            // Context is tested in order. An existing DataAccessContext is returned as is; a
            // SessionContext, or a byte array decrypted to one, is wrapped in a new
            // DataAccessContext together with LoginUserIdFromWindowsIdentity.
            if (request.Context is DataAccessContext)
            {
                return request.Context as DataAccessContext;
            }

            if (request.Context is SessionContext)
            {
                return new DataAccessContext(request.Context as SessionContext, LoginUserIdFromWindowsIdentity);
            }

            if (request.Context is byte[])
            {
                return new DataAccessContext(Encryption.Decrypt<SessionContext>(request.Context), LoginUserIdFromWindowsIdentity);
            }

            // Any other type throws, and the public operations turn that into a Context error
            // response.
            throw new ArgumentException(string.Format("Context is invalid type: {0}", request.Context.GetType().Name));
        }


        /// <summary>
        /// Gets the data access context.
        /// </summary>
        /// <param name="loginRequest">The LoginRequest request.</param>
        /// <returns>DataAccessContext.</returns>
        /// <exception cref="System.ArgumentNullException">loginRequest</exception>
        /// <exception cref="System.ArgumentException">LoginRequest is invalid type: + loginRequest.GetType().Name</exception>
        internal DataAccessContext GetDataAccessContext(object loginRequest)
        {
            if (loginRequest == null)
            {
                throw new ArgumentNullException("loginRequest");
            }

            // Overload resolution picks this version only when the argument's static type is not
            // Request. It accepts a LoginRequest, or a byte array decrypted to one, and builds a
            // new context with LoginUserIdFromWindowsIdentity.
            if (loginRequest is LoginRequest)
            {
                return new DataAccessContext(loginRequest as LoginRequest, LoginUserIdFromWindowsIdentity);
            }

            if (loginRequest is byte[])
            {
                return new DataAccessContext(Encryption.Decrypt<LoginRequest>(loginRequest), LoginUserIdFromWindowsIdentity);
            }

            throw new ArgumentException(string.Format("LoginRequest is invalid type: {0}", loginRequest.GetType().Name));
        }
    }
}
