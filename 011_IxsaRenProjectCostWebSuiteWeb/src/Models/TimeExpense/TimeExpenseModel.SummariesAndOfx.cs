using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using Sgml;
using DateTimeExtensions = IxsaRen.ProjectCost.WebSuite.Shared.Extensions.DateTimeExtensions;
using SqlCommandExtensions = IxsaRen.ProjectCost.WebSuite.Shared.Extensions.SqlCommandExtensions;
using SqlDataReaderExtensions = IxsaRen.ProjectCost.WebSuite.Shared.Extensions.SqlDataReaderExtensions;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

	/// <summary>
	/// Provides a class to manage data access for Time/Expense module of Web Suite
	/// </summary>
    public partial class TimeExpenseModel
    {
        #region DaySummary Members

        /// <summary>
        /// Get Day Summary from data access layer
        /// </summary>
        /// <param name="context"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static async Task<GetDaySummaryResponse> GetDaySummaryAsync(DateTime date, DataAccessContext context)
        {
            // Runs two queries on one DataAccess, one after the other. The first reader is
            // disposed before the second command executes, and both collections are returned even
            // when empty.
            DaySummaryTransactionCollection daySummaryTransactionCollection = new DaySummaryTransactionCollection();
            RecentDaySummaryTransactionCollection recentDaySummaryTransactionCollection = new RecentDaySummaryTransactionCollection();

            // Authorization is turned off for this connection. Rows are limited by @UserID and the
            // project security switch passed to the query.
            using (DataAccess dataAccess = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
            {
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetDaySummarySql(dataAccess)))
                {
                    // User IDs are sent as 15-character strings throughout this class. A longer ID
                    // cannot match, as it does not fit that size.
                    sqlCommand.AddString(name: "@UserID", size: 15, value: context.UserId);
                    sqlCommand.AddDateTime(name: "@TransactionDate", value: date);
                    sqlCommand.AddBoolean(name: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            DaySummaryTransaction daySummaryTransaction = new DaySummaryTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLaborCostCategory"),
                                AllowNewTransaction = sqlDataReader.GetBoolean("AllowNewTransaction"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchaseCostCategory"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontractCostCategory"),
                                CostCategoryString = sqlDataReader.GetString("CostCategoryString"),
                                ExpenseAmount = sqlDataReader.GetDecimal("ExpenseAmount"),
                                Hours = sqlDataReader.GetDecimal("Hours"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                SubCostCategoryString = sqlDataReader.GetString("SubCostCategoryString"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber"),
                                TransactionDate = sqlDataReader.GetDateTime("TransactionDate"),
                                TransactionDescription = sqlDataReader.GetString("TransactionDescription"),
                                TransactionIsClosed = sqlDataReader.GetBoolean("TransactionIsClosed"),
                                TransactionIsRejected = sqlDataReader.GetBoolean("TransactionIsRejected"),
                                TransactionNumber = sqlDataReader.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)sqlDataReader.GetShort("TransactionType")
                            };

                            daySummaryTransactionCollection.Add(daySummaryTransaction);
                        }
                    }
                }

                // Recent tasks are limited both by age and by count, taken from application
                // settings. These limits apply to the recent list only, not to the day
                // transactions.
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetDayRecentSummarySql(dataAccess)))
                {
                    sqlCommand.AddString(name: "@UserID", size: 15, value: context.UserId);
                    sqlCommand.AddDateTime(name: "@TransactionDate", value: date);
                    sqlCommand.AddInt(name: "@LimitDays", value: DataAccess.AppSettings.RecentTransactionLimitDays);
                    sqlCommand.AddInt(name: "@LimitNumber", value: DataAccess.AppSettings.RecentTransactionLimitNumber);
                    sqlCommand.AddBoolean(name: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            // This query names its flag columns AllowLabor, AllowPurchase and
                            // AllowSubcontract, unlike the day query. The mapping must follow the
                            // column names of each query.
                            RecentDaySummaryTransaction recentDaySummaryTransaction = new RecentDaySummaryTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLabor"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchase"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontract"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber")
                            };

                            recentDaySummaryTransactionCollection.Add(recentDaySummaryTransaction);
                        }
                    }
                }
            }

            return new GetDaySummaryResponse
            {
                RecentTransactions = recentDaySummaryTransactionCollection,
                Transactions = daySummaryTransactionCollection
            };
        }

        #endregion

#if WEEK_SUMMARY_TRANSACTIONS // another version: WeekSummaryTransaction and its responses stand in no contract; the V2 week summary stands in TimeExpenseModel.V2.cs, nothing calls the other two
        #region WeekSummary Members

        /// <summary>
        /// Get Week Summary from data access layer
        /// </summary>
        /// <param name="context"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public async Task<GetWeekSummaryResponse> GetWeekSummaryAsync(DataAccessContext context, DateTime date)
        {
            WeekSummaryTransactionCollection weekSummaryTransactionCollection = new WeekSummaryTransactionCollection();
            RecentWeekSummaryTransactionCollection recentWeekSummaryTransactionCollection = new RecentWeekSummaryTransactionCollection();

            using (DataAccess dataAccess = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
            {
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetWeekSummarySql(dataAccess)))
                {
                    sqlCommand.AddString(parameterName: "@UserID", size: 15, value: context.UserId);
                    // The week is bounded by the extension methods FirstDayOfWeek and
                    // LastDayOfWeek applied to the given date. Any date inside a week returns the
                    // same rows.
                    sqlCommand.AddDateTime(parameterName: "@WeekBeginDate", value: date.FirstDayOfWeek());
                    sqlCommand.AddDateTime(parameterName: "@WeekEndDate", value: date.LastDayOfWeek());
                    sqlCommand.AddBoolean(parameterName: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            WeekSummaryTransaction weekSummaryTransaction = new WeekSummaryTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLaborCostCategory"),
                                AllowNewTransaction = sqlDataReader.GetBoolean("AllowNewTransaction"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchaseCostCategory"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontractCostCategory"),
                                CostCategoryString = sqlDataReader.GetString("CostCategoryString"),
                                DayFridayAmount = sqlDataReader.GetDecimal("DayFridayAmount"),
                                DayFridayInEdit = sqlDataReader.GetBoolean("DayFridayInEdit"),
                                DayFridayModifiesAmount = sqlDataReader.GetBoolean("DayFridayModifiesAmount"),
                                DayFridayModifiesHours = sqlDataReader.GetBoolean("DayFridayModifiesHours"),
                                DayMondayAmount = sqlDataReader.GetDecimal("DayMondayAmount"),
                                DayMondayInEdit = sqlDataReader.GetBoolean("DayMondayInEdit"),
                                DayMondayModifiesAmount = sqlDataReader.GetBoolean("DayMondayModifiesAmount"),
                                DayMondayModifiesHours = sqlDataReader.GetBoolean("DayMondayModifiesHours"),
                                DaySaturdayAmount = sqlDataReader.GetDecimal("DaySaturdayAmount"),
                                DaySaturdayInEdit = sqlDataReader.GetBoolean("DaySaturdayInEdit"),
                                DaySaturdayModifiesAmount = sqlDataReader.GetBoolean("DaySaturdayModifiesAmount"),
                                DaySaturdayModifiesHours = sqlDataReader.GetBoolean("DaySaturdayModifiesHours"),
                                DaySundayAmount = sqlDataReader.GetDecimal("DaySundayAmount"),
                                DaySundayInEdit = sqlDataReader.GetBoolean("DaySundayInEdit"),
                                DaySundayModifiesAmount = sqlDataReader.GetBoolean("DaySundayModifiesAmount"),
                                DaySundayModifiesHours = sqlDataReader.GetBoolean("DaySundayModifiesHours"),
                                DayThursdayAmount = sqlDataReader.GetDecimal("DayThursdayAmount"),
                                DayThursdayInEdit = sqlDataReader.GetBoolean("DayThursdayInEdit"),
                                DayThursdayModifiesAmount = sqlDataReader.GetBoolean("DayThursdayModifiesAmount"),
                                DayThursdayModifiesHours = sqlDataReader.GetBoolean("DayThursdayModifiesHours"),
                                DayTuesdayAmount = sqlDataReader.GetDecimal("DayTuesdayAmount"),
                                DayTuesdayInEdit = sqlDataReader.GetBoolean("DayTuesdayInEdit"),
                                DayTuesdayModifiesAmount = sqlDataReader.GetBoolean("DayTuesdayModifiesAmount"),
                                DayTuesdayModifiesHours = sqlDataReader.GetBoolean("DayTuesdayModifiesHours"),
                                DayWednesdayAmount = sqlDataReader.GetDecimal("DayWednesdayAmount"),
                                DayWednesdayInEdit = sqlDataReader.GetBoolean("DayWednesdayInEdit"),
                                DayWednesdayModifiesAmount = sqlDataReader.GetBoolean("DayWednesdayModifiesAmount"),
                                DayWednesdayModifiesHours = sqlDataReader.GetBoolean("DayWednesdayModifiesHours"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                SubCostCategoryString = sqlDataReader.GetString("SubCostCategoryString"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber"),
                                TransactionDescription = sqlDataReader.GetString("TransactionDescription"),
                                TransactionNumber = sqlDataReader.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)sqlDataReader.GetShort("TransactionType")
                            };

                            weekSummaryTransactionCollection.Add(weekSummaryTransaction);
                        }
                    }
                }

                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetWeekRecentSummarySql(dataAccess)))
                {
                    sqlCommand.AddString(parameterName: "@UserID", size: 15, value: context.UserId);
                    // Both week bounds are passed to the recent query as well, together with the
                    // age and count limits from application settings.
                    sqlCommand.AddDateTime(parameterName: "@WeekBeginDate", value: date.FirstDayOfWeek());
                    sqlCommand.AddDateTime(parameterName: "@WeekEndDate", value: date.LastDayOfWeek());
                    sqlCommand.AddInt(parameterName: "@LimitDays", value: DataAccess.AppSettings.RecentTransactionLimitDays);
                    sqlCommand.AddInt(parameterName: "@LimitNumber", value: DataAccess.AppSettings.RecentTransactionLimitNumber);
                    sqlCommand.AddBoolean(parameterName: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            RecentWeekSummaryTransaction recentWeekSummaryTransaction = new RecentWeekSummaryTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLabor"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchase"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontract"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber")
                            };

                            recentWeekSummaryTransactionCollection.Add(recentWeekSummaryTransaction);
                        }
                    }
                }
            }

            return new GetWeekSummaryResponse
            {
                RecentTransactions = recentWeekSummaryTransactionCollection,
                Transactions = weekSummaryTransactionCollection
            };
        }

        #endregion

        #region WeekSummaryCopyPrevious Members

        /// <summary>
        /// Get Week Summary Copy Previous from data access layer
        /// </summary>
        /// <param name="context"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public async Task<GetWeekSummaryCopyPreviousResponse> GetWeekSummaryCopyPreviousAsync(DataAccessContext context, DateTime date)
        {
            WeekSummaryTransactionCollection weekSummaryTransactionCollection = new WeekSummaryTransactionCollection();

            // Unlike the other readers, this call omits authorization: false, so
            // DataAccess.CreateAsync runs with its default for that argument.
            using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {

                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetWeekSummaryCopyPreviousSql(dataAccess)))
                {
                    sqlCommand.AddString(parameterName: "@UserID", size: 15, value: context.UserId);
                    sqlCommand.AddDateTime(parameterName: "@WeekBeginDate", value: date.FirstDayOfWeek());
                    sqlCommand.AddDateTime(parameterName: "@WeekEndDate", value: date.LastDayOfWeek());
                    sqlCommand.AddBoolean(parameterName: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            WeekSummaryTransaction weekSummaryTransaction = new WeekSummaryTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLaborCostCategory"),
                                AllowNewTransaction = sqlDataReader.GetBoolean("AllowNewTransaction"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchaseCostCategory"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontractCostCategory"),
                                CostCategoryString = sqlDataReader.GetString("CostCategoryString"),
                                DayFridayAmount = sqlDataReader.GetDecimal("DayFridayAmount"),
                                DayFridayInEdit = sqlDataReader.GetBoolean("DayFridayInEdit"),
                                DayFridayModifiesAmount = sqlDataReader.GetBoolean("DayFridayModifiesAmount"),
                                DayFridayModifiesHours = sqlDataReader.GetBoolean("DayFridayModifiesHours"),
                                DayMondayAmount = sqlDataReader.GetDecimal("DayMondayAmount"),
                                DayMondayInEdit = sqlDataReader.GetBoolean("DayMondayInEdit"),
                                DayMondayModifiesAmount = sqlDataReader.GetBoolean("DayMondayModifiesAmount"),
                                DayMondayModifiesHours = sqlDataReader.GetBoolean("DayMondayModifiesHours"),
                                DaySaturdayAmount = sqlDataReader.GetDecimal("DaySaturdayAmount"),
                                DaySaturdayInEdit = sqlDataReader.GetBoolean("DaySaturdayInEdit"),
                                DaySaturdayModifiesAmount = sqlDataReader.GetBoolean("DaySaturdayModifiesAmount"),
                                DaySaturdayModifiesHours = sqlDataReader.GetBoolean("DaySaturdayModifiesHours"),
                                DaySundayAmount = sqlDataReader.GetDecimal("DaySundayAmount"),
                                DaySundayInEdit = sqlDataReader.GetBoolean("DaySundayInEdit"),
                                DaySundayModifiesAmount = sqlDataReader.GetBoolean("DaySundayModifiesAmount"),
                                DaySundayModifiesHours = sqlDataReader.GetBoolean("DaySundayModifiesHours"),
                                DayThursdayAmount = sqlDataReader.GetDecimal("DayThursdayAmount"),
                                DayThursdayInEdit = sqlDataReader.GetBoolean("DayThursdayInEdit"),
                                DayThursdayModifiesAmount = sqlDataReader.GetBoolean("DayThursdayModifiesAmount"),
                                DayThursdayModifiesHours = sqlDataReader.GetBoolean("DayThursdayModifiesHours"),
                                DayTuesdayAmount = sqlDataReader.GetDecimal("DayTuesdayAmount"),
                                DayTuesdayInEdit = sqlDataReader.GetBoolean("DayTuesdayInEdit"),
                                DayTuesdayModifiesAmount = sqlDataReader.GetBoolean("DayTuesdayModifiesAmount"),
                                DayTuesdayModifiesHours = sqlDataReader.GetBoolean("DayTuesdayModifiesHours"),
                                DayWednesdayAmount = sqlDataReader.GetDecimal("DayWednesdayAmount"),
                                DayWednesdayInEdit = sqlDataReader.GetBoolean("DayWednesdayInEdit"),
                                DayWednesdayModifiesAmount = sqlDataReader.GetBoolean("DayWednesdayModifiesAmount"),
                                DayWednesdayModifiesHours = sqlDataReader.GetBoolean("DayWednesdayModifiesHours"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                SubCostCategoryString = sqlDataReader.GetString("SubCostCategoryString"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber"),
                                TransactionDescription = sqlDataReader.GetString("TransactionDescription"),
                                TransactionNumber = sqlDataReader.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)sqlDataReader.GetShort("TransactionType")
                            };

                            weekSummaryTransactionCollection.Add(weekSummaryTransaction);
                        }
                    }
                }
            }

            return new GetWeekSummaryCopyPreviousResponse
            {
                Transactions = weekSummaryTransactionCollection
            };
        }

        #endregion

        #region WeekSummaryRejectedTransactions Members

        /// <summary>
        /// Get Week Summary Rejected Transactions from data access layer
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public async Task<GetWeekSummaryRejectedTransactionsResponse> GetWeekSummaryRejectedTransactionsAsync(DataAccessContext context)
        {
            RejectedTransactionCollection rejectedTransactionCollection = new RejectedTransactionCollection();

            using (DataAccess dataAccess = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
            {
                // Always uses one SQL text and passes no @ProjectSecurityEnabled, so the project
                // security switch does not change what this query receives.
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetWeekSummaryRejectedTransactions))
                {
                    int companyId = dataAccess.CurrentCompany.CompanyId;

                    string userId = context.UserId;

                    sqlCommand.AddInt(parameterName: "@CompanyID", value: companyId);
                    sqlCommand.AddString(parameterName: "@UserID", size: 15, value: userId);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            RejectedTransaction rejectedTransaction = new RejectedTransaction
                            {
                                AllowLaborCostCategory = sqlDataReader.GetBoolean("AllowLaborCostCategory"),
                                AllowPurchaseCostCategory = sqlDataReader.GetBoolean("AllowPurchaseCostCategory"),
                                AllowSubcontractCostCategory = sqlDataReader.GetBoolean("AllowSubcontractCostCategory"),
                                DateOccurred = sqlDataReader.GetDateTime("TransactionDate"),
                                Description = sqlDataReader.GetString("TransactionDescription"),
                                ExpenseAmount = sqlDataReader.GetDecimal("ExpenseAmount"),
                                ProcessStateDescription = sqlDataReader.GetString("ProcessStateDescription"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                ReasonDescription = sqlDataReader.GetString("ReasonDescription"),
                                ReasonId = sqlDataReader.GetString("ReasonID"),
                                Rejected = sqlDataReader.GetDateTime("Rejected"),
                                RejectedBy = sqlDataReader.GetString("RejectedBy"),
                                RejectedByDescription = sqlDataReader.GetString("RejectedByDescription"),
                                RejectedByEmail = sqlDataReader.GetString("RejectedByEmail"),
                                RejectedByPhoneWork = sqlDataReader.GetString("RejectedByPhoneWork"),
                                RejectedCount = sqlDataReader.GetInt("RejectCount"),
                                RejectedNoteGeneral = sqlDataReader.GetString("RejectedNoteGeneral"),
                                RejectedNoteRework = sqlDataReader.GetString("RejectedNoteRework"),
                                RejectedNoteTeamLeader = sqlDataReader.GetString("RejectedNoteTeamLeader"),
                                SubCostCategoryString = sqlDataReader.GetString("SubCostCategoryString"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber"),
                                TransactionIsClosed = sqlDataReader.GetBoolean("TransactionIsClosed"),
                                TransactionNumber = sqlDataReader.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)sqlDataReader.GetShort("TransactionTypeCode"),
                                UnitDescription = sqlDataReader.GetString("UnitDescription"),
                                UnitId = sqlDataReader.GetString("UnitID"),
                                UnitQuantity = sqlDataReader.GetDecimal("UnitQuantity")
                            };

                            rejectedTransactionCollection.Add(rejectedTransaction);
                        }
                    }
                }
            }

            return new GetWeekSummaryRejectedTransactionsResponse
            {
                Transactions = rejectedTransactionCollection
            };
        }

        #endregion

#endif

        #region Update Time Transaction Members

        /// <summary>
        /// Update Time Transaction Using Defaults from data access layer
        /// </summary>
        /// <param name="updateTimeTransactionUsingDefaultsRequest"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static async Task<UpdateTimeTransactionResponse> UpdateTimeTransactionUsingDefaultsAsync(UpdateTimeTransactionUsingDefaultsRequest updateTimeTransactionUsingDefaultsRequest, DataAccessContext context)
        {
            // Only a positive transaction number reaches the database. Zero or a negative number
            // is logged and rejected at the end of the method.
            int transactionNumber = updateTimeTransactionUsingDefaultsRequest.TransactionNumber;

            if (transactionNumber > 0)
            {
                using (DataAccess dataAccess = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
                {
                    using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.UpdateTimeTransactionUsingDefaults))
                    {
                        // The statement takes these inputs together with two output parameters,
                        // @Error and @ErrorMessage, whose values are read after it runs.
                        sqlCommand.AddDecimal(name: "@CostQuantity", value: updateTimeTransactionUsingDefaultsRequest.CostQuantity);
                        sqlCommand.AddString(name: "@ReasonCodeID", size: 20, value: updateTimeTransactionUsingDefaultsRequest.ReasonCodeId);
                        // Line endings are replaced with CR first and the text is truncated
                        // afterwards. Replacing CRLF with CR shortens the text, so this order
                        // keeps as much of the note as fits within the 264 limit that matches the
                        // parameter size.
                        sqlCommand.AddString(name: "@ReasonNote", size: 264, value: updateTimeTransactionUsingDefaultsRequest.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264));
                        sqlCommand.AddInt(name: "@TransactionNumber", value: transactionNumber);
                        sqlCommand.AddString(name: "@UserID", size: 15, value: context.UserId);

                        // These output parameters are how the statement reports failure. The call
                        // itself succeeding does not mean the update succeeded.
                        sqlCommand.AddBoolean(name: "@Error");
                        sqlCommand.AddString(name: "@ErrorMessage", size: 255);

                        await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

                        // Output values can only be read after ExecuteNonQueryAsync has completed.
                        bool error = sqlCommand.GetBoolean("@Error") == true;

                        string errorMessage = sqlCommand.GetString("@ErrorMessage");

                        // Success returns the transaction number that was sent in, not a value
                        // produced by the statement.
                        if (!error)
                        {
                            return new UpdateTimeTransactionResponse
                            {
                                TransactionNumber = transactionNumber
                            };
                        }

                        // A null error message falls back to a fixed text, so both the log entry
                        // and the exception always carry a message.
                        await Log.WarnAsync(message: errorMessage ?? "Unexpected error updating existing time transaction using defaults", loginUserId: context.LoginUserId).ConfigureAwait(false);

                        throw new Exception(errorMessage ?? "Unexpected error updating existing time transaction using defaults");
                    }
                }
            }

            // Only reached when the transaction number is zero or negative, since every path
            // inside the if returns or throws.
            await Log.WarnAsync(message: $"Error updating existing time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}", loginUserId: context.LoginUserId).ConfigureAwait(false);

            throw new Exception($"Error updating existing time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}");
        }

        #endregion

        #region Transaction Import Members

        /// <summary>
        /// Converts an OFX 1.x SGML body into an XmlDocument. SGML OFX leaf elements usually carry
        /// no closing tag, so a leaf is closed as soon as its text is written, and any later
        /// explicit end tag for it is skipped. Without this the XML writer would get unbalanced
        /// elements.
        /// </summary>
        private static XmlDocument ConvertSgmlToXml(TextReader sgmlTextReader)
        {
            using (SgmlReader sgmlReader = new SgmlReader())
            {
                sgmlReader.InputStream = sgmlTextReader;

                // The DTD is parsed from the embedded OFX160 resource rather than fetched, so the
                // conversion depends on no external document.
                sgmlReader.DocType = "OFX";

                using (StringReader stringReader = new StringReader(Resources.OFX160))
                { 
                    sgmlReader.Dtd = SgmlDtd.Parse(null, "OFX", stringReader, null, null, null);
                }
                
                using (StringWriter stringWriter = new StringWriter())
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                    {
                        // Holds the name of the most recently opened element. The text that
                        // follows is taken to belong to it when deciding whether to close it
                        // early.
                        object previousLocalName = null;

                        // Names of leaf elements already closed on their text. An explicit end tag
                        // arriving for the name on top of this stack is then skipped instead of
                        // written a second time.
                        Stack endElementNames = new Stack();

                        while (sgmlReader.Read())
                        {
                            switch (sgmlReader.NodeType)
                            {
                                case XmlNodeType.Element:

                                    previousLocalName = sgmlReader.LocalName;

                                    xmlTextWriter.WriteStartElement(sgmlReader.LocalName);
                                    break;

                                case XmlNodeType.Text:

                                    // Empty or null text stops the conversion with an exception
                                    // rather than writing an element with no value.
                                    if (!string.IsNullOrEmpty(sgmlReader.Value))
                                    {
                                        // The value is trimmed because SGML leaf values run up to
                                        // the next tag and can carry trailing line breaks or
                                        // spaces.
                                        xmlTextWriter.WriteString(sgmlReader.Value.Trim());

                                        // Text under MSGBODY does not close its element, so
                                        // MSGBODY stays open until its own end tag.
                                        if (previousLocalName != null && !previousLocalName.Equals("MSGBODY"))
                                        {
                                            xmlTextWriter.WriteEndElement();

                                            endElementNames.Push(previousLocalName);
                                        }
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException("text value is missing");
                                    }
                                    break;

                                case XmlNodeType.EndElement:

                                    // The top of the stack is compared by reference identity, not
                                    // by string content. An end tag only matches when the reader
                                    // hands back the same string instance that was pushed.
                                    if (endElementNames.Count > 0 && ReferenceEquals(endElementNames.Peek(), sgmlReader.LocalName))
                                    {
                                        endElementNames.Pop();
                                    }
                                    else
                                    {
                                        // Aggregate elements, which never had text closing them
                                        // early, are closed here by their real end tag.
                                        xmlTextWriter.WriteEndElement();
                                    }
                                    break;
                            }
                        }

                        // The writer must be flushed before rewinding, or bytes still buffered
                        // would be missing when the document is loaded.
                        xmlTextWriter.Flush();

                        // The stream is rewound so XmlDocument.Load reads from the first byte
                        // written.
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        XmlDocument document = new XmlDocument();

                        document.Load(memoryStream);

                        return document;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the reader positioned on the "&lt;" of the first "&lt;OFX", skipping any header
        /// text in front of it. If "&lt;OFX" never appears, the reader is left at the end of the
        /// stream.
        /// </summary>
        private static void FindStartOfSgml(StreamReader streamReader)
        {
            // Counts characters read, not bytes. Replaying the count after a rewind therefore
            // lands on the same character even when a byte order mark or a multi-byte encoding is
            // present.
            int index = 0; 

            int @byte;

            Queue<char> characters = new Queue<char>(4);

            //Read the first byte to check the Byte Order Mark

            streamReader.Read();

            //Set the stream back to the start of the document

            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);

            //Discard the reader's buffered data

            streamReader.DiscardBufferedData();

            // A four-character window slides over the stream and is compared to "<OFX" after each
            // read. For example, 100 header characters followed by "<OFX" give index 104 on the
            // match, and the replay loop then reads 104 - 4 = 100 characters.
            while ((@byte = streamReader.Read()) != -1)
            {
                index++;

                //Insert the stream character into the queue

                characters.Enqueue((char)@byte);

                //Keep the queue at most four characters long

                if (characters.Count > 4)
                {
                    //Pop the first character off the Queue

                    characters.Dequeue();
                }

                // Check the content of the queue.  Once it matches <OFX the file met the requirements of SGML

                if (new string(characters.ToArray()) == "<OFX")
                {
                    // Set the stream back to the start of the document

                    streamReader.BaseStream.Seek(0, SeekOrigin.Begin);

                    //Discard the reader's buffered data

                    streamReader.DiscardBufferedData();

                    // Read to the start of the OFX SGML

                    for (int i = 0; i < index - 4; i++)
                    {
                        // Each character is read and discarded so the next read returns the "<" of
                        // "<OFX".
                        streamReader.Read();
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Returns 2 for an XML OFX header declaring OFXHEADER="200", 1 for an SGML header, and 0
        /// when neither is recognised.
        /// </summary>
        private static int GetOfxVersionMajor(string ofxDocument)
        {
            int linesScanned = 0;

            bool hasOFXHeader1 = false;

            bool hasOFXData = false;

            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(ofxDocument)))
            {
                using (TextReader textReader = new StreamReader(memoryStream))
                {
                    string line = null;

                    while ((line = textReader.ReadLine()) != null)
                    {
                        // Only the first 10 lines are inspected. A header pushed further down by
                        // leading content yields 0.
                        if (++linesScanned > 10)
                        {
                            break;
                        }

                        // Both markers must sit on the same line for version 2 to be detected.
                        if (line.Contains("<?OFX") && line.Contains("OFXHEADER=\"200\""))
                        {
                            return 2;
                        }

                        // Because of the else-if, a line containing both OFXHEADER:100 and
                        // DATA:OFXSGML only sets the header flag. Version 1 then needs
                        // DATA:OFXSGML on another line within the first 10.
                        if (line.Contains("OFXHEADER:100"))
                        {
                            hasOFXHeader1 = true;
                        }
                        else if (line.Contains("DATA:OFXSGML"))
                        {
                            hasOFXData = true;
                        }

                        // Version 1 needs both header markers. Either one alone keeps scanning and
                        // ends in 0.
                        if (hasOFXHeader1 && hasOFXData)
                        {
                            return 1;
                        }
                    }
                }
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Picks the SQL variant by project security. The function-based query wins when security
        /// is on and the company has the security function; the view-based query is used when
        /// security is on without it. Otherwise the unsecured query is used.
        /// </summary>
        internal static string GetDaySummarySql(DataAccess dataAccess)
        {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                return Sql.GetDaySummary_SecurityFunction;
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled)
                return Sql.GetDaySummary_SecurityView;
            return Sql.GetDaySummary;
        }

        internal static string GetDayRecentSummarySql(DataAccess dataAccess)
        {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                return Sql.GetDayRecentSummary_SecurityFunction;
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled)
                return Sql.GetDayRecentSummary_SecurityView;
            return Sql.GetDayRecentSummary;
        }

        internal static string GetWeekSummarySql(DataAccess dataAccess)
        {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                return Sql.GetWeekSummary_SecurityFunction;
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled)
                return Sql.GetWeekSummary_SecurityView;
            return Sql.GetWeekSummary;
        }

        internal static string GetWeekRecentSummarySql(DataAccess dataAccess)
        {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                return Sql.GetWeekRecentSummary_SecurityFunction;
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled)
                return Sql.GetWeekRecentSummary_SecurityView;
            return Sql.GetWeekRecentSummary;
        }

        /// <summary>
        /// Selects the same SQL texts as GetWeekSummarySql. Which week is read depends only on the
        /// bounds the caller passes.
        /// </summary>
        internal static string GetWeekSummaryCopyPreviousSql(DataAccess dataAccess)
        {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                return Sql.GetWeekSummary_SecurityFunction;
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled)
                return Sql.GetWeekSummary_SecurityView;
            return Sql.GetWeekSummary;
        }
    }
}
