/*
 * Serves web-service requests that read attachment lists and attachment parts, company settings,
 * exchange rates and pay code rates from a SQL database. Each of the five long methods follows the
 * same path. It logs a start entry and answers a null request with a message. It builds a
 * DataAccessContext from the request, opens a DataAccess with it, runs a query or stored
 * procedure, and maps rows or output parameters into a data contract. Failures come back as a
 * response built from a message string rather than as exceptions, and SqlErrors turns SQL error
 * numbers into that text. The public GetCompany and GetPayGroup forward to two-argument overloads,
 * passing null as the second argument.
 */
#region Namespaces

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public partial class ProjectCostService : IProjectCostService
    {
        /// <summary>
        /// Lists the attachments recorded for one transaction number. It returns one Attachment per
        /// row from Sql.GetAttachmentList, in reader order. A transaction with no rows gives a
        /// success response with an empty collection, not an error.
        /// </summary>
        public GetAttachmentListResponse GetAttachmentList(GetAttachmentListRequest
            getAttachmentListRequest)
        {
            #region Logon and Locate Project

            Log.Write(MethodBase.GetCurrentMethod(), "Start");
            // A null request is answered before any context exists, so the warning carries no user
            // id and logs the raw request message instead. This return sits outside the try below,
            // so no End entry is logged for it.
            if (getAttachmentListRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetAttachmentListRequest " +
                    "is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetAttachmentListResponse("GetAttachmentListRequest is null");
            }

            DataAccessContext context;

            try
            {
                // GetDataAccessContext may throw. Any exception here becomes a Context error
                // response carrying the exception text, and the try below is never entered.
                context = GetDataAccessContext(getAttachmentListRequest);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}",
                    exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetAttachmentListResponse(string.Format("Context error: {0}",
                    exception.Message));
            }

            #endregion Logon and Locate Project

            #region Execute Sql

            try
            {
                // The using blocks dispose the reader, command and DataAccess in reverse order,
                // even when a return inside them leaves early. The second argument is null here,
                // while GetCompany passes a database name in the same place.
                using (var dataAccess = new DataAccess(context, null))
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetAttachmentList))
                {
                    sqlCommand.AddInt("@TransactionNumber",
                        getAttachmentListRequest.TransactionNumber);

                    using (var sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        var attachments = new Collection<Attachment>();
                        while (sqlDataReader.Read())
                        {
                            // TransactionNumber is copied from the request rather than read from
                            // the row, so every attachment carries the number that was asked for.
                            // AttachmentNumber is read as a short.
                            var attachment = new Attachment
                            {
                                Comment = sqlDataReader.GetString("Comment"),
                                Name = sqlDataReader.GetString("AttachmentName"),
                                Number = sqlDataReader.GetShort("AttachmentNumber"),
                                Size = sqlDataReader.GetInt("AttachmentSize"),
                                TransactionNumber = getAttachmentListRequest.TransactionNumber,
                                FileType = sqlDataReader.GetString("AttachmentType")
                            };
                            attachments.Add(attachment);
                        }
                        // Returning from inside the using blocks still runs the finally below, so
                        // the End entry is written after the reader and connection objects are
                        // disposed.
                        return new GetAttachmentListResponse(attachments);
                    }
                }
            }
            catch (LoginFailedException)
            {
                // LoginFailedException is caught ahead of SqlException and Exception, so it gets
                // its own message. context is definitely assigned here because the earlier catch
                // returns before this try.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    context.LoginUserId, true);
                return new GetAttachmentListResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException,
                    context.LoginUserId, true);
                // The SQL error number picks the message through SqlErrors. The exception text
                // itself goes only to the log.
                return new GetAttachmentListResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception,
                    context.LoginUserId, true);
                // Any other exception is reduced to a fixed message, and the details stay in the
                // log.
                return new GetAttachmentListResponse("Unexpected Exception");
            }
            finally
            {
                // Runs on every exit from the try, including the returns inside it, but not on the
                // early returns above it.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }

            #endregion Execute Sql
        }

        /// <summary>
        /// Fetches one numbered part of one attachment, identified by transaction, attachment and
        /// part numbers, and attaches a SHA-1 hash of the part's bytes. Only the first row is read.
        /// When the query returns no row, the response carries the message Attachment not found.
        /// </summary>
        public GetAttachmentPartResponse GetAttachmentPart(GetAttachmentPartRequest
            getAttachmentPartRequest)
        {
            #region Logon and Locate Project

            Log.Write(MethodBase.GetCurrentMethod(), "Start");
            if (getAttachmentPartRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetAttachmentPartRequest " +
                    "is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetAttachmentPartResponse("GetAttachmentPartRequest is null");
            }

            DataAccessContext context;

            try
            {
                context = GetDataAccessContext(getAttachmentPartRequest);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}",
                    exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetAttachmentPartResponse(string.Format("Context error: {0}",
                    exception.Message));
            }

            #endregion Logon and Locate Project

            #region Execute Sql

            try
            {
                using (var dataAccess = new DataAccess(context, null))
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetAttachmentPart))
                {
                    // All three keys come straight from the request. The same three values are set
                    // on the returned AttachmentPart, so the response names the part that was
                    // requested.
                    sqlCommand.AddInt("@TransactionNumber",
                        getAttachmentPartRequest.TransactionNumber);
                    sqlCommand.AddInt("@AttachmentNumber",
                        getAttachmentPartRequest.Number);
                    sqlCommand.AddInt("@AttachmentPartNumber",
                        getAttachmentPartRequest.PartNumber);

                    using (var sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        // Only one row is read and any further rows are ignored. When there is no
                        // row, the numbers matched nothing and the message response below is
                        // returned.
                        if (sqlDataReader.Read())
                        {
                            byte[] sha1;

                            // Data comes from the AttachmentPart column and LastPart is passed
                            // through from the row. The identifying numbers are taken from the
                            // request.
                            var attachmentPart = new AttachmentPart
                            {
                                Data = sqlDataReader.GetImage("AttachmentPart"),
                                LastPart = sqlDataReader.GetBoolean("LastPart"),
                                Number = getAttachmentPartRequest.Number,
                                PartNumber = getAttachmentPartRequest.PartNumber,
                                TransactionNumber = getAttachmentPartRequest.TransactionNumber
                            };
                            // The hash is computed after the object is filled, so it covers
                            // exactly the bytes in Data. The provider is disposed right after
                            // hashing. If Data were null, ComputeHash would throw and the general
                            // handler below would answer Unexpected Exception.
                            using (var sha1Cryptoservice = new SHA1CryptoServiceProvider())
                            {
                                sha1 = sha1Cryptoservice.ComputeHash(attachmentPart.Data);
                            }
                            // The checksum is the 20-byte SHA-1 digest of Data.
                            attachmentPart.Checksum = sha1;

                            return new GetAttachmentPartResponse(attachmentPart);
                        }
                        // This is an ordinary message response, not an exception, so the finally
                        // still logs End.
                        return new GetAttachmentPartResponse("Attachment not found");
                    }
                }
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    context.LoginUserId, true);
                return new GetAttachmentPartResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException,
                    context.LoginUserId, true);
                return new GetAttachmentPartResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception,
                    context.LoginUserId, true);
                return new GetAttachmentPartResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }

            #endregion Execute Sql
        }

        /// <summary>
        /// Passing null as the override makes the internal overload use the database named in the
        /// request's context.
        /// </summary>
        public GetCompanyResponse GetCompany(Request getCompanyRequest)
        {
            return GetCompany(getCompanyRequest, null);
        }

        /// <summary>
        /// Builds a Company from several queries run on one DataAccess: registration state, the
        /// company row, sub-cost categories for each cost category, and the currency list. When
        /// databaseOverride is not null, it selects the database instead of context.Database. The
        /// chosen name opens DataAccess and Registration and is also returned as CompanyId.
        /// </summary>
        internal GetCompanyResponse GetCompany(Request getCompanyRequest, string databaseOverride)
        {
            #region Logon Info

            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getCompanyRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetCompanyRequest " +
                    "is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetCompanyResponse("GetCompanyRequest object is null");
            }

            DataAccessContext context;

            try
            {
                context = GetDataAccessContext(getCompanyRequest);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}",
                    exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetCompanyResponse(string.Format("Context error: {0}",
                    exception.Message));
            }

            // With databaseOverride null, context.Database is used. Any non-null override takes
            // precedence.
            var database = databaseOverride ?? context.Database;

            #endregion Logon Info

            try
            {
                // The Company is created before DataAccess opens. The loops below fill its
                // SubCostCategories and Currencies collections in place.
                var company = new Company();

                using (var dataAccess = new DataAccess(context, database))
                {
                    // Registration uses the same context and database. RegisteredModules is set
                    // only when IsRegistered is true, while the three feature flags below test
                    // EnterpriseSuiteModuleRegistered directly.
                    var registration = new Registration(context, database);
                    if (registration.IsRegistered)
                    {
                        company.RegisteredModules.EnterpriseSuite =
                            registration.EnterpriseSuiteModuleRegistered;
                    }

                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetCompany))
                    {
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            // Only the first company row is read. If there is none, CompanyId, the
                            // name and the labels stay at their defaults. The sub-categories and
                            // currencies are still loaded, and a success response is returned.
                            if (reader.Read())
                            {
                                company.CompanyId = database;
                                company.CompanyName = reader.GetString ("CompanyName");
                                // Each flag is true only when the module is registered and the
                                // column is true. Because && short-circuits, the column is not
                                // read at all when the module is unregistered.
                                company.ProjectSecurityEnabled =
                                    registration.EnterpriseSuiteModuleRegistered &&
                                    reader.GetBoolean("ProjectSecurityEnabled");
                                company.ReasonCodeRequired =
                                    registration.EnterpriseSuiteModuleRegistered &&
                                    reader.GetBoolean("RequireReasonCodes");
                                company.SubmissionsEnabled =
                                    registration.EnterpriseSuiteModuleRegistered &&
                                    reader.GetBoolean("SubmissionsEnabled");
                                company.UserDefinedCurrency1Label =
                                    reader.GetString("UserDefinedCurrency1Label");
                                company.UserDefinedCurrency2Label =
                                    reader.GetString("UserDefinedCurrency2Label");
                                company.UserDefinedDate1Label =
                                    reader.GetString("UserDefinedDate1Label");
                                company.UserDefinedDate2Label =
                                    reader.GetString("UserDefinedDate2Label");
                                company.UserDefinedString1Label =
                                    reader.GetString("UserDefinedString1Label");
                                company.UserDefinedString2Label =
                                    reader.GetString("UserDefinedString2Label");
                                // TryCreate with UriKind.Absolute gives null, rather than
                                // throwing, for text that is not an absolute URI, such as a
                                // relative path.
                                Uri reportManagerUrl;
                                company.SrsReportManagerUrl = Uri.TryCreate(reader.GetString
                                    ("SrsReportManagerUrl"), UriKind.Absolute, out reportManagerUrl)
                                    ? reportManagerUrl : null;
                            }
                        }
                    }

                    // Runs the sub-category procedure once for each cost category from Labor
                    // through Adjustment. This relies on those enum members being contiguous in
                    // value. Adding a category outside that range leaves it out of the company.
                    for (short index = (short) CostCategory.Labor;
                        index <= (short) CostCategory.Adjustment;
                        index++)
                    {
                        // A new command is created for each category, so @CostCategory is added
                        // exactly once per command.
                        using (var sqlCommand = dataAccess.CreateSqlCommand(
                            "exec [dbo].[pcwebGetSubCostCategories] @CostCategory;"))
                        {
                            sqlCommand.AddShort("@CostCategory",
                                index);

                            using (var reader = sqlCommand.ExecuteReader())
                            {
                                // Sequence restarts at 0 for each category and follows reader
                                // order. The third row for Labor gets 2, and the first row of the
                                // next category gets 0 again.
                                var sequenceNumber = 0;
                                while (reader.Read())
                                {
                                    var subCostCategory = new SubCostCategory();
                                    // index is cast back to CostCategory, so each entry carries
                                    // the enum member whose value was sent as @CostCategory.
                                    subCostCategory.CostCategory = (CostCategory) index;
                                    subCostCategory.Sequence = sequenceNumber++;
                                    subCostCategory.SubCostCategoryNumber =
                                        reader.GetShort("SubCostCategory");
                                    subCostCategory.SubCostCategoryString =
                                        reader.GetString("SubCostCategoryStr");
                                    company.SubCostCategories.Add(subCostCategory);
                                }
                            }
                        }
                    }

                    // Each row becomes one Currency. The whole currency setup is returned with the
                    // company, with no filter on the query.
                    using (var sqlCommand = dataAccess.CreateSqlCommand(
                        "exec [dbo].[pcwebGetCurrencySetup];"))
                    {
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var currency = new Currency();

                                currency.CurrencyId = reader.GetString("CurrencyID");
                                currency.IsoCurrencyCode = reader.GetString("ISOCurrencyCode");
                                currency.CurrencyDescription =
                                    reader.GetString("CurrencyDescription");
                                currency.FunctionalCurrency =
                                    reader.GetBoolean("FunctionalCurrency");
                                currency.CurrencySymbol = reader.GetString("CurrencySymbol");
                                currency.DecimalPlaces = reader.GetShort("DecimalPlaces");
                                // The stored symbol codes are shifted down by one before the cast:
                                // a stored 1 becomes enum value 0 and a stored 2 becomes 1. A C#
                                // enum cast does not check that the value names a member.
                                currency.DecimalSymbol = (DecimalSymbol) (reader.GetShort
                                    ("DecimalSymbol") - 1);
                                currency.ThousandsSymbol = (ThousandsSymbol) (reader.GetShort
                                    ("ThousandsSymbol") - 1);

                                company.Currencies.Add(currency);
                            }
                        }
                    }
                }
                
                // Returned after the using block has disposed the DataAccess. Any exception raised
                // while building the company lands in the catches below instead.
                return new GetCompanyResponse(company);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    context.LoginUserId, true);
                return new GetCompanyResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException,
                    context.LoginUserId, true);
                return new GetCompanyResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception,
                    context.LoginUserId, true);
                return new GetCompanyResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Looks up the exchange rate for a currency, rate type and transaction date through
        /// pcwebGetExchangeRate output parameters. The response repeats the three inputs and adds
        /// the rate, the exchange table id and the exchange date and time returned by the
        /// procedure.
        /// </summary>
        public GetExchangeRateResponse GetExchangeRate(GetExchangeRateRequest
            getExchangeRateRequest)
        {
            #region Logon Info

            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getExchangeRateRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetExchangeRateRequest is " +
                    "null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetExchangeRateResponse("GetExchangeRateRequest is null");
            }

            DataAccessContext context;

            try
            {
                context = GetDataAccessContext(getExchangeRateRequest);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}",
                    exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetExchangeRateResponse(string.Format("Context error: {0}",
                    exception.Message));
            }

            #endregion Logon Info

            try
            {
                // The inputs are copied onto the result before the query, so they are present
                // whatever the procedure returns.
                var exchangeRate = new ExchangeRate();
                exchangeRate.CurrencyId = getExchangeRateRequest.CurrencyId;
                exchangeRate.RateTypeId = getExchangeRateRequest.RateTypeId;
                exchangeRate.TransactionDate = getExchangeRateRequest.TransactionDate;

                using (var dataAccess = new DataAccess(context, null))
                using (var sqlCommand = dataAccess.CreateSqlCommand("exec " +
                    "[dbo].[pcwebGetExchangeRate] @CurrencyID, @RateTypeID, @TransactionDate, " +
                    "@ExchangeRate out, @ExchangeTableID out, @ExchangeDate out, @ExchangeTime " +
                    "out;"))
                {
                    // Both ids are sent as strings sized to 15 characters.
                    sqlCommand.AddString("@CurrencyID", 15,
                        getExchangeRateRequest.CurrencyId);
                    sqlCommand.AddString("@RateTypeID", 15,
                        getExchangeRateRequest.RateTypeId);
                    sqlCommand.AddDateTime("@TransactionDate",
                        getExchangeRateRequest.TransactionDate);
                    // The four output parameters are added without values. The procedure fills
                    // them, and they are read back after ExecuteNonQuery.
                    sqlCommand.AddDecimal7("@ExchangeRate");
                    sqlCommand.AddString("@ExchangeTableID", 15);
                    sqlCommand.AddDateTime("@ExchangeDate");
                    sqlCommand.AddDateTime("@ExchangeTime");

                    // ExecuteNonQuery is enough because the results arrive in output parameters,
                    // not as rows.
                    sqlCommand.ExecuteNonQuery();

                    // A null rate becomes zero, so Rate alone does not show whether a rate was
                    // found.
                    exchangeRate.Rate = sqlCommand.GetDecimal("@ExchangeRate") ?? decimal.Zero;
                    exchangeRate.ExchangeTableId = sqlCommand.GetString("@ExchangeTableID");
                    // Date and time come back in separate parameters and are combined with
                    // ReplaceTime. Each falls back to default(DateTime) when the parameter is
                    // null.
                    exchangeRate.ExchangeDateTime = (sqlCommand.GetDateTime("@ExchangeDate") ??
                        default (DateTime)).ReplaceTime(sqlCommand.GetDateTime("@ExchangeTime") ??
                        default(DateTime));
                }

                return new GetExchangeRateResponse(exchangeRate);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    context.LoginUserId, true);
                return new GetExchangeRateResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException,
                    context.LoginUserId, true);
                return new GetExchangeRateResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception,
                    context.LoginUserId, true);
                return new GetExchangeRateResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Returns rate rows for a pay code on a task at a transaction date, for the given
        /// transaction type and the calling user. Each row carries cost and billing rates, markup
        /// settings, an Editable flag, a RateFound flag and a validity date range.
        /// </summary>
        public GetPayCodeRatesResponse GetPayCodeRates(GetPayCodeRatesRequest
            getPayCodeRatesRequest)
        {
            #region Logon Info

            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getPayCodeRatesRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetPayCodeRatesRequest is " +
                    "null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetPayCodeRatesResponse("GetPayCodeRatesRequest is null");
            }

            DataAccessContext context;

            try
            {
                context = GetDataAccessContext(getPayCodeRatesRequest);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}",
                    exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    null, true);
                return new GetPayCodeRatesResponse(string.Format("Context error: {0}",
                    exception.Message));
            }

            // TransactionType.None is rejected after the context is built, so this warning can
            // carry the login user id. The check sits outside the try, so no End entry is logged
            // for it.
            if (getPayCodeRatesRequest.TransactionType == TransactionType.None)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("TransactionType is " +
                    "out of range; {0}", getPayCodeRatesRequest.TransactionType), context.LoginUserId,
                    true);
                return new GetPayCodeRatesResponse(string.Format("TransactionType is " +
                    "out of range; {0}", getPayCodeRatesRequest.TransactionType));
            }

            #endregion Logon Info

            try
            {
                var payCodeRatesCollection = new Collection<PayCodeRates>();

                using (var dataAccess = new DataAccess(context, null))
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetPayCodeRates))
                {
                    // The pay code is sent as a string sized to 6 characters.
                    sqlCommand.AddString("@PayCodeID", 6,
                        getPayCodeRatesRequest.PayCodeId);
                    // The day count comes from application settings, not from the request.
                    sqlCommand.AddInt("@PayPeriodReturnDays",
                        DataAccess.AppSettings.PayPeriodReturnDays);
                    sqlCommand.AddInt("@TaskNumber", getPayCodeRatesRequest.TaskNumber);
                    // The transaction date is converted with ToGpDate before sending. The validity
                    // dates read back are converted with FromGpDate, so both directions use the
                    // same conversion pair.
                    sqlCommand.AddDateTime("@TransactionDate",
                        getPayCodeRatesRequest.TransactionDate.ToGpDate());
                    sqlCommand.AddShort("@TransactionType",
                        (short) getPayCodeRatesRequest.TransactionType);
                    // The user id comes from the context, not the request, and is sent as a string
                    // sized to 15 characters.
                    sqlCommand.AddString("@UserID", 15, context.UserId);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // PayCodeId, TaskNumber and TransactionType are copied from the
                            // request, and the remaining fields come from the row. When no rows
                            // are returned, the response holds an empty collection.
                            var payCodeRates = new PayCodeRates();
                            payCodeRates.BillingRate = reader.GetDecimal("BillingRate");
                            payCodeRates.CostRate = reader.GetDecimal("CostRate");
                            payCodeRates.Editable = reader.GetBoolean("Editable");
                            payCodeRates.MarkupPercent = reader.GetDecimal("MarkupPercent");
                            payCodeRates.PayCodeId = getPayCodeRatesRequest.PayCodeId;
                            payCodeRates.RateFound = reader.GetBoolean("RateFound");
                            payCodeRates.TaskNumber = getPayCodeRatesRequest.TaskNumber;
                            payCodeRates.TransactionType = getPayCodeRatesRequest.TransactionType;
                            payCodeRates.UseMarkup = reader.GetBoolean("UseMarkup");
                            payCodeRates.ValidFromDate = reader.GetDateTime("ValidFromDate")
                                .FromGpDate();
                            payCodeRates.ValidToDate = reader.GetDateTime("ValidToDate")
                                .FromGpDate();
                            payCodeRatesCollection.Add(payCodeRates);
                        }
                    }
                }

                return new GetPayCodeRatesResponse(payCodeRatesCollection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    context.LoginUserId, true);
                return new GetPayCodeRatesResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException,
                    context.LoginUserId, true);
                return new GetPayCodeRatesResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception,
                    context.LoginUserId, true);
                return new GetPayCodeRatesResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Passes null as the second argument to the two-argument GetPayGroup overload.
        /// </summary>
        public GetPayGroupResponse GetPayGroup(GetPayGroupRequest getPayGroupRequest)
        {
            return GetPayGroup(getPayGroupRequest, null);
        }
    }
}
