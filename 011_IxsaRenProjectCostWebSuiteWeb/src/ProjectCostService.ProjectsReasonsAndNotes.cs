/*
 * Read-only service operations that load a pay group's pay periods, the user's projects, reason
 * codes, reason messages and a record note from the database, plus a session key. Each data method
 * runs in the same order: log Start, reject a null request, build a DataAccessContext from the
 * request, open a DataAccess, run one Sql command, copy the reader rows into data-contract objects
 * and wrap them in a response. Failures come back as responses that carry a message rather than as
 * thrown exceptions. Only paths that reach the data-access try block log End, because the early
 * returns sit before its finally.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.ServiceModel;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public partial class ProjectCostService : IProjectCostService
    {
        /// <summary>
        /// Builds a PayGroup for the requested PayGroupId and fills its PayPeriods from
        /// Sql.GetPayPeriods. Unlike the public methods, it is internal and takes databaseOverride,
        /// so the caller can point the query at another database than the one in the request's
        /// context.
        /// </summary>
        internal GetPayGroupResponse GetPayGroup(GetPayGroupRequest getPayGroupRequest, string databaseOverride)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            // The null check has to come before GetDataAccessContext, which reads the request.
            // With no context yet, the warning passes null as the user and logs the raw incoming
            // WCF message so the bad call can still be traced.
            if (getPayGroupRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetPayGroupRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetPayGroupResponse("GetPayGroupRequest is null");
            }

            DataAccessContext dataAccessContext;
            // Any exception while resolving the context is caught and returned as "Context error:
            // " plus ex.Message. The caller therefore sees why the context failed, and the later
            // catch blocks can rely on dataAccessContext being set.
            try
            {
                dataAccessContext = GetDataAccessContext(getPayGroupRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("Context error: {0}\r\n{1}",
                        ex.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetPayGroupResponse(String.Format("Context error: {0}", ex.Message));
            }

            // PayGroupId is checked after the context is built so the warning can include
            // LoginUserId. Null, empty and whitespace-only ids are all rejected, so "   " fails
            // here and never reaches the query.
            if (String.IsNullOrWhiteSpace(getPayGroupRequest.PayGroupId))
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetPayGroupRequest.PayGroupId is missing\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    dataAccessContext.LoginUserId, true
                );
                return new GetPayGroupResponse("GetPayGroupRequest.PayGroupId is missing");
            }

            // An explicit override wins over the context. For example, databaseOverride "Archive"
            // queries Archive, while null falls back to dataAccessContext.Database.
            var database = databaseOverride ?? dataAccessContext.Database;

            try
            {
                var payGroup = new PayGroup();
                // The id is copied from the request, not read back from the rows. A query that
                // returns no rows is still a success: the pay group comes back with no periods
                // added.
                payGroup.PayGroupId = getPayGroupRequest.PayGroupId;
                using (var dataAccess = new DataAccess(dataAccessContext, database))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetPayPeriods))
                    {
                        // The id is sent as a string parameter of size 15, the same size
                        // GetProjects uses for @UserID.
                        sqlCommand.AddString("@PayGroupID", 15, getPayGroupRequest.PayGroupId);
                        // The return-days value comes from DataAccess.AppSettings, so changing
                        // that setting changes which periods come back without touching this
                        // method.
                        sqlCommand.AddInt("@PayPeriodReturnDays", DataAccess.AppSettings.PayPeriodReturnDays);

                        // The nested using blocks dispose the reader, then the command, then the
                        // DataAccess, even when a column read below throws and control jumps to a
                        // catch.
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                var payPeriod = new PayPeriod();
                                // These are column-name getters, so the names must match the
                                // columns Sql.GetPayPeriods returns. A renamed column fails at
                                // read time and ends up in one of the catch blocks.
                                payPeriod.PeriodBegin = sqlDataReader.GetDateTime("PeriodBegin");
                                payPeriod.PeriodEnd = sqlDataReader.GetDateTime("PeriodEnd");
                                payPeriod.TimeClosed = sqlDataReader.GetBoolean("TimeClosed");
                                payPeriod.ExpenseClosed = sqlDataReader.GetBoolean("ExpenseClosed");
                                payGroup.PayPeriods.Add(payPeriod);
                            }
                        }
                    }
                }
                return new GetPayGroupResponse(payGroup);
            }
            catch (LoginFailedException)
            {
                // The specific handlers come before the general one, so a login failure and a SQL
                // error each get their own message before the Exception handler catches the rest.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId, true);
                return new GetPayGroupResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId, true);
                // Only the SQL error number reaches the client, turned into text by
                // SqlErrors.GetMessage. The full exception goes only to the log.
                return new GetPayGroupResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId, true);
                return new GetPayGroupResponse("Unexpected Exception");
            }
            finally
            {
                // The finally runs after every return inside the try, including the error returns,
                // so each request that gets past validation logs End exactly once.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Lists the projects for the context's UserId and returns them in the order the reader
        /// yields them. It passes null as the DataAccess database argument instead of resolving a
        /// database the way GetPayGroup does.
        /// </summary>
        public GetProjectsResponse GetProjects(Request getProjectsRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getProjectsRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetProjectsRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetProjectsResponse("GetProjectsRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                dataAccessContext = GetDataAccessContext(getProjectsRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("Context error: {0}\r\n{1}",
                        ex.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetProjectsResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                var collection = new System.Collections.ObjectModel.Collection<Project>();

                // Registration is built from the same context and only used for its
                // EnterpriseSuiteModuleRegistered flag below. Because it is created inside the
                // try, a failure while building it becomes an error response instead of escaping
                // the service.
                var registration = new Registration(dataAccessContext);

                using (var dataAccess = new DataAccess(dataAccessContext, null))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetProjects))
                    {
                        // The query is filtered by UserId, while every warning in this method logs
                        // LoginUserId; the two are separate fields of the context.
                        sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);
                        sqlCommand.AddBoolean("@EnterpriseSuiteModuleRegistered",
                            registration.EnterpriseSuiteModuleRegistered);
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                var data = new Project();
                                data.ExpenseAllowed = sqlDataReader.GetBoolean("ExpenseAllowed");
                                data.ProjectDescription = sqlDataReader.GetString("ProjectDescription");
                                data.ProjectId = sqlDataReader.GetString("ProjectID");
                                // ProjectNumber is read as an int, while ProjectId is a string.
                                // The two are separate columns and both are copied into the
                                // contract.
                                data.ProjectNumber = sqlDataReader.GetInt("ProjectNumber");
                                data.TimeAllowed = sqlDataReader.GetBoolean("TimeAllowed");

                                collection.Add(data);
                            }
                        }
                    }
                }

                // A user with no matching rows gets a successful response with an empty
                // collection, not an error.
                return new GetProjectsResponse(collection);
            }
            catch (LoginFailedException)
            {
                // A login failure while opening the connection is reported with a fixed message,
                // without the exception details.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId,
                    true);
                return new GetProjectsResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId, true);
                return new GetProjectsResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId, true);
                return new GetProjectsResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Returns every row Sql.GetReasonCodes yields. No parameters are added to the command, so
        /// the result depends only on the context's connection.
        /// </summary>
        public GetReasonCodesResponse GetReasonCodes(Request getReasonCodesRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getReasonCodesRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetReasonCodesRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetReasonCodesResponse("GetReasonCodesRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                dataAccessContext = GetDataAccessContext(getReasonCodesRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("Context error: {0}\r\n{1}",
                        ex.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetReasonCodesResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                // The collection keeps the reader's order, so any sorting comes from the query.
                var collection = new System.Collections.ObjectModel.Collection<ReasonCode>();

                using (var dataAccess = new DataAccess(dataAccessContext, null))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetReasonCodes))
                    {
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                var data = new ReasonCode();
                                data.ReasonCodeDescription = sqlDataReader.GetString("ReasonCodeDescription");
                                data.ReasonCodeId = sqlDataReader.GetString("ReasonCodeID");
                                // ReasonNote is copied as text next to the code's id and
                                // description.
                                data.ReasonNote = sqlDataReader.GetString("ReasonNote");

                                collection.Add(data);
                            }
                        }
                    }
                }

                return new GetReasonCodesResponse(collection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId,
                    true);
                return new GetReasonCodesResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId, true);
                return new GetReasonCodesResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId, true);
                return new GetReasonCodesResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Loads the reason messages for one transaction number and maps each row, including three
        /// enum-typed fields, into a ReasonMessage.
        /// </summary>
        public GetReasonMessagesResponse GetReasonMessages(GetReasonMessagesRequest getReasonMessagesRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getReasonMessagesRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetReasonMessagesRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetReasonMessagesResponse("GetReasonMessagesRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                dataAccessContext = GetDataAccessContext(getReasonMessagesRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("Context error: {0}\r\n{1}",
                        ex.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetReasonMessagesResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                var collection = new System.Collections.ObjectModel.Collection<ReasonMessage>();

                using (var dataAccess = new DataAccess(dataAccessContext, null))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetReasonMessages))
                    {
                        // TransactionNumber is passed as is; a number with no messages yields an
                        // empty successful response.
                        sqlCommand.AddInt("@TransactionNumber",
                            getReasonMessagesRequest.TransactionNumber);
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                var data = new ReasonMessage();
                                data.AuthorUserId = sqlDataReader.GetString("AuthorUserID");
                                data.AuthorUserName = sqlDataReader.GetString("AuthorUserName");
                                // The short column is cast straight to the enum. C# does not check
                                // enum casts, so a stored value with no matching member still
                                // comes through as that raw number instead of failing.
                                data.AuthorUserType = (UserType) sqlDataReader.GetShort("AuthorUserType");
                                data.ReasonAction = (ReasonAction) sqlDataReader.GetShort("ReasonAction");
                                data.ReasonCodeDescription = sqlDataReader.GetString("ReasonCodeDescription");
                                data.ReasonCodeId = sqlDataReader.GetString("ReasonCodeID");
                                data.ReasonMessageDateTime = sqlDataReader.GetDateTime("ReasonMessageDateTime");
                                data.ReasonNote = sqlDataReader.GetString("ReasonNote");
                                // RespondToMessageNumber links a message to the one it answers. It
                                // is read as a plain int, so the contract gets whatever number the
                                // row holds.
                                data.RespondToMessageNumber = sqlDataReader.GetInt("RespondToMessageNumber");
                                data.TransactionNumber = sqlDataReader.GetInt("TransactionNumber");
                                // TransactionType is cast the same unchecked way as the other two
                                // enum columns.
                                data.TransactionType = (TransactionType) sqlDataReader.GetShort("TransactionType");

                                collection.Add(data);
                            }
                        }
                    }
                }

                return new GetReasonMessagesResponse(collection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId,
                    true);
                return new GetReasonMessagesResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId, true);
                return new GetReasonMessagesResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId, true);
                return new GetReasonMessagesResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Reads the note for one transaction number. Unlike the list methods, a missing row is
        /// reported as an error message.
        /// </summary>
        public GetRecordNoteResponse GetRecordNote(GetRecordNoteRequest getRecordNoteRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getRecordNoteRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("GetRecordNoteRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetRecordNoteResponse("GetRecordNoteRequest is null");
            }

            DataAccessContext dataAccessContext;
            try
            {
                dataAccessContext = GetDataAccessContext(getRecordNoteRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    String.Format("Context error: {0}\r\n{1}",
                        ex.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true
                );
                return new GetRecordNoteResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                using (var dataAccess = new DataAccess(dataAccessContext, null))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetRecordNote))
                    {
                        sqlCommand.AddInt("@TransactionNumber",
                            getRecordNoteRequest.TransactionNumber);
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            // Only the first row is used. Any further rows the query returns are
                            // ignored, because the method returns from inside this block.
                            if(sqlDataReader.Read())
                            {
                                var data = new RecordNote();
                                data.NoteDateTime = sqlDataReader.GetDateTime("NoteDateTime");
                                // The note text is converted to the LineEnding.Cr form before it
                                // is returned, so line breaks stored in another form reach the
                                // client in that one form.
                                data.NoteText = sqlDataReader.GetString("NoteText").ReplaceLineEndings(LineEnding.Cr);

                                // The response echoes the requested TransactionNumber next to the
                                // note, so the client can match the note to its request.
                                return new GetRecordNoteResponse(data, getRecordNoteRequest.TransactionNumber);
                            }

                            // No row is not an exception here: the caller gets "Record note not
                            // found", and no warning is logged for it.
                            return new GetRecordNoteResponse("Record note not found");
                        }
                    }
                }

            }
            catch (LoginFailedException)
            {
                // This and the two handlers below mirror the other methods, so a note lookup fails
                // with the same messages as the list operations.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId,
                    true);
                return new GetRecordNoteResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId, true);
                return new GetRecordNoteResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId, true);
                return new GetRecordNoteResponse("Unexpected Exception");
            }
            finally
            {
                // Logs End for both the found and the not-found returns, since both happen inside
                // the try.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Takes no request and builds no DataAccessContext, so there is no null-request check and
        /// no user id to log. It asks DataAccess for a session key with the argument false.
        /// </summary>
        public GetSessionKeyResponse GetSessionKey()
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");
            try
            {
                var sessionKey = DataAccess.GetSessionKey(false);
                // A null key and a zero-length key are both treated as a failure and returned with
                // a message, so a successful response always carries at least one byte or
                // character of key.
                if (sessionKey != null && sessionKey.Length > 0)
                    return new GetSessionKeyResponse {SessionKey = sessionKey, ExpectedClientVersion = "18.1.2"};
                return new GetSessionKeyResponse("Failed to retrieve session key");
            }
            catch (Exception ex)
            {
                // The warning passes null as the user because this method has no context, and the
                // client gets only the generic "Unexpected Exception" text.
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, null, true);
                return new GetSessionKeyResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
    }
}
