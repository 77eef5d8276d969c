/*
 * Static data-access methods that each open their own DataAccess from the caller's context, run
 * one or more statements from Sql with typed parameters, and map reader rows or output parameters
 * into V2 response contracts. Attachments move through several calls: SaveAttachmentAsync stores a
 * header and returns the attachment number from an output parameter, SaveAttachmentPartAsync
 * stores numbered parts with an optional SHA-1 check and a size limit, GetAttachmentListAsync and
 * GetAttachmentPartAsync read them back, and ChangeAttachmentsAsync edits or removes them. The
 * other methods read company setup, currencies, exchange rates, pay code rates, pay groups,
 * projects, tasks, reason codes, reason messages and record notes, log client errors, or report
 * product and database information. No fields are shared between calls; the only shared input is
 * the DataAccessContext and the application settings read through DataAccess.AppSettings.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using PT = IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Task;
using AttachmentChangeType = IxsaRen.ProjectCost.WebSuite.DataContracts.AttachmentChangeType;
using CostCategory = IxsaRen.ProjectCost.WebSuite.DataContracts.CostCategory;
using DecimalSymbol = IxsaRen.ProjectCost.WebSuite.DataContracts.DecimalSymbol;
using LoginUserCompany = IxsaRen.ProjectCost.WebSuite.DataContracts.LoginUserCompany;
using NoteOperation = IxsaRen.ProjectCost.WebSuite.DataContracts.NoteOperation;
using ReasonAction = IxsaRen.ProjectCost.WebSuite.DataContracts.ReasonAction;
using ThousandsSymbol = IxsaRen.ProjectCost.WebSuite.DataContracts.ThousandsSymbol;
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using UserType = IxsaRen.ProjectCost.WebSuite.DataContracts.UserType;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models {
    /// <summary>
    /// Holds only static methods and no state, so calls can run in any order; each one disposes its
    /// connection and commands before returning.
    /// </summary>
    public class CompanyModel {

        /// <summary>
        /// Return type is written as System.Threading.Tasks.Task because the V2 contracts namespace
        /// also brings in a type named Task, which would make the bare non-generic name ambiguous.
        /// Returns without touching the database when there is nothing to do. Otherwise runs either
        /// one delete-all statement or one statement per entry in ChangedAttachments, all on the
        /// same DataAccess.
        /// </summary>
        public static async System.Threading.Tasks.Task ChangeAttachmentsAsync( ChangeAttachmentsRequest changeAttachmentsRequest, DataAccessContext context) {
            // A transaction number of 0 ends the call before any connection is opened.
            if (changeAttachmentsRequest.TransactionNumber == 0) return;
            // ChangedAttachments is read here only when DeleteAllAttachments is false, so it must
            // be non-null in that case. An empty list with no delete-all flag returns before
            // connecting.
            if (!changeAttachmentsRequest.DeleteAllAttachments && changeAttachmentsRequest.ChangedAttachments.Count == 0) return;
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false)) {
                // The delete-all flag wins over the list: the method returns right after the
                // delete, and no entry in ChangedAttachments is applied even if some are present.
                if (changeAttachmentsRequest.DeleteAllAttachments) {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.DeleteAllAttachments)) {
                        sqlCommand.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                        await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                    }
                    return;
                }
                foreach (var changedAttachment in changeAttachmentsRequest.ChangedAttachments) {
                    switch (changedAttachment.ChangeType) {
                    // An update rewrites both Comment and Name of one attachment, passed with
                    // lengths 60 and 80, and identifies it by transaction number and attachment
                    // number.
                    case AttachmentChangeType.Update:
                        using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.UpdateAttachment)) {
                            sqlCommand.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                            sqlCommand.AddInt("@AttachmentNumber", changedAttachment.AttachmentNumber);
                            sqlCommand.AddString("@Comment", 60, changedAttachment.Comment);
                            sqlCommand.AddString("@Name", 80, changedAttachment.Name);
                            await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                        }
                        break;
                    // A delete removes one attachment, identified the same way as an update.
                    case AttachmentChangeType.Delete:
                        using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.DeleteAttachment)) {
                            sqlCommand.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                            sqlCommand.AddInt("@AttachmentNumber", changedAttachment.AttachmentNumber);
                            await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                        }
                        break;
                    // Any other ChangeType, including a number cast to the enum that has no named
                    // value, fails here. Statements for entries earlier in the list have already
                    // run by the time this is thrown.
                    default:
                        throw new BadRequestException("ChangeType value is invalid");
                    }
                }
            }
        }

        /// <summary>
        /// Reads every attachment row for one transaction in the order the query returns them. A
        /// transaction with no attachments yields a response holding an empty collection, not null.
        /// </summary>
        public static async Task<GetAttachmentListResponse> GetAttachmentListAsync( GetAttachmentListRequest getAttachmentListRequest, DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetAttachmentList)) {
                sqlCommand.AddInt("@TransactionNumber", getAttachmentListRequest.TransactionNumber);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    var attachmentList = new AttachmentCollection();
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        // Column names differ from property names: AttachmentName fills Name and
                        // AttachmentType fills FileType. TransactionNumber is copied from the
                        // request rather than read from the row.
                        var attachment = new Attachment {
                            Comment = reader.GetString( "Comment"),
                            Name = reader.GetString( "AttachmentName"),
                            Number = reader.GetShort( "AttachmentNumber"),
                            Size = reader.GetInt( "AttachmentSize"),
                            TransactionNumber = getAttachmentListRequest.TransactionNumber,
                            FileType = reader.GetString( "AttachmentType")
                        };
                        attachmentList.Add(attachment);
                    }
                    return new GetAttachmentListResponse {
                        AttachmentList = attachmentList
                    };
                }
            }
        }

        /// <summary>
        /// Reads one stored part by transaction, attachment and part number, and returns it
        /// together with a SHA-1 checksum of its bytes. This matches the checksum
        /// SaveAttachmentPartAsync verifies on upload, so a caller can check the data it receives.
        /// </summary>
        public static async Task<GetAttachmentPartResponse> GetAttachmentPartAsync( GetAttachmentPartRequest getAttachmentPartRequest, DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetAttachmentPart)) {
                sqlCommand.AddInt("@TransactionNumber", getAttachmentPartRequest.TransactionNumber);
                sqlCommand.AddInt("@AttachmentNumber", getAttachmentPartRequest.Number);
                sqlCommand.AddInt("@AttachmentPartNumber", getAttachmentPartRequest.PartNumber);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    // Only the first row is used; any further rows are ignored.
                    if (await reader.ReadAsync().ConfigureAwait(false)) {
                        var data = reader.GetBytes("AttachmentPart");
                        byte[] checksum;
                        // The checksum is computed here from the bytes just read, not taken from
                        // the database. SHA-1 always yields 20 bytes.
                        using (var sha1 = new SHA1CryptoServiceProvider()) {
                            checksum = sha1.ComputeHash(data);
                        }
                        // LastPart comes from the row, so a caller reading parts in sequence can
                        // tell where the attachment ends. The three identifying numbers echo the
                        // request.
                        return new GetAttachmentPartResponse {
                            AttachmentPart = new AttachmentPart {
                                Checksum = checksum,
                                Data = data,
                                LastPart = reader.GetBoolean("LastPart"),
                                Number = getAttachmentPartRequest.Number,
                                PartNumber = getAttachmentPartRequest.PartNumber,
                                TransactionNumber = getAttachmentPartRequest.TransactionNumber
                            }
                        };
                    } else {
                        // Null, not an empty part, when no row matches the three numbers.
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the current company from the entry already held in the login user's company list,
        /// then adds sub cost categories and currencies from the database. If the user has no entry
        /// whose CompanyId equals context.CompanyId, the result is null and no query is run.
        /// </summary>
        public static async Task<GetCompanyResponse> GetCompanyAsync(DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false)) {
                LoginUserCompany loginUserCompany;
                // FirstOrDefault picks the first matching entry if the list holds more than one
                // with the same CompanyId.
                if ((loginUserCompany = dataAccess.LoginUser.Companies.FirstOrDefault(i => i.CompanyId == context.CompanyId)) != null) {
                    var company = new Company {
                        CompanyId = loginUserCompany.CompanyId,
                        CompanyName = loginUserCompany.CompanyName,
                        Currencies = new CurrencyCollection(),
                        ProjectSecurityEnabled = loginUserCompany.ProjectSecurityEnabled,
                        ReasonCodeRequired = loginUserCompany.ReasonCodeRequired,
                        SrsReportManagerUrl = loginUserCompany.SrsReportManagerUrl,
                        SubCostCategories = new SubCostCategoryCollection(),
                        SubmissionsEnabled = loginUserCompany.SubmissionsEnabled,
                        UserDefinedCurrency1Label = loginUserCompany.UserDefinedCurrency1Label,
                        UserDefinedCurrency2Label = loginUserCompany.UserDefinedCurrency2Label,
                        UserDefinedDate1Label = loginUserCompany.UserDefinedDate1Label,
                        UserDefinedDate2Label = loginUserCompany.UserDefinedDate2Label,
                        UserDefinedString1Label = loginUserCompany.UserDefinedString1Label,
                        UserDefinedString2Label = loginUserCompany.UserDefinedString2Label
                    };
                    // Runs the sub cost category query five times, for category values 0 through
                    // 4, and casts each value straight to CostCategory. Sequence restarts at 0 for
                    // each category. For example, three rows for category 0 get sequences 0, 1 and
                    // 2, and the first row of category 1 starts again at 0.
                    for (short costCategory = 0; costCategory <= 4; costCategory++) {
                        using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetSubCostCategories)) {
                            sqlCommand.AddShort("@CostCategory", costCategory);
                            using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                                var sequence = 0;
                                while (await reader.ReadAsync().ConfigureAwait(false)) {
                                    var subCostCategory = new SubCostCategory {
                                        CostCategory = (CostCategory)costCategory,
                                        Sequence = sequence++,
                                        SubCostCategoryNumber = reader.GetShort( "SubCostCategory"),
                                        SubCostCategoryString = reader.GetString( "SubCostCategoryStr")
                                    };
                                    company.SubCostCategories.Add(subCostCategory);
                                }
                            }
                        }
                    }
                    // One query loads every currency; the collection keeps the reader's row order.
                    using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetCurrencies))
                    using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                        while (await reader.ReadAsync().ConfigureAwait(false)) {
                            var currency = new Currency {
                                CurrencyId = reader.GetString( "CurrencyID"),
                                IsoCurrencyCode = reader.GetString( "ISOCurrencyCode"),
                                CurrencyDescription = reader.GetString( "CurrencyDescription"),
                                FunctionalCurrency = reader.GetBoolean( "FunctionalCurrency"),
                                CurrencySymbol = reader.GetString( "CurrencySymbol"),
                                DecimalPlaces = reader.GetShort( "DecimalPlaces"),
                                DecimalSymbol = (DecimalSymbol)(reader.GetShort( "DecimalSymbol") - 1),
                                ThousandsSymbol = (ThousandsSymbol)(reader.GetShort( "ThousandsSymbol") - 1)
                            };
                            company.Currencies.Add(currency);
                        }
                    }
                    return new GetCompanyResponse {
                        Company = company
                    };
                }
                // Reached only when the login user has no entry for the requested company.
                return null;
            }
        }

        /// <summary>
        /// Sends currency, rate type and transaction date as inputs, and reads rate, exchange table
        /// and exchange time from output parameters after a non-query execution. Null outputs
        /// become defaults through GetValueOrDefault. A missing rate comes back as 0 and a missing
        /// time as DateTime.MinValue, rather than failing.
        /// </summary>
        public static async Task<GetExchangeRateResponse> GetExchangeRateAsync(GetExchangeRateRequest getExchangeRateRequest, DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetExchangeRate)) {
                sqlCommand.AddString("@CurrencyID", 15, getExchangeRateRequest.CurrencyId);
                sqlCommand.AddString("@RateTypeID", 15, getExchangeRateRequest.RateTypeId);
                sqlCommand.AddDateTime("@TransactionDate", getExchangeRateRequest.TransactionDate);
                // These three parameters are added without values and are read back after
                // execution as outputs. The 15 on the string output is its declared length.
                sqlCommand.AddDecimal7("@ExchangeRate");
                sqlCommand.AddString("@ExchangeTableID", 15);
                sqlCommand.AddDateTime("@ExchangeDateTime");
                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                return new GetExchangeRateResponse {
                    ExchangeRate = new ExchangeRate {
                        ExchangeDateTime = sqlCommand.GetDateTime( "@ExchangeDateTime").GetValueOrDefault(),
                        ExchangeTableId = sqlCommand.GetString( "@ExchangeTableID"),
                        CurrencyId = getExchangeRateRequest.CurrencyId,
                        Rate = sqlCommand.GetDecimal( "@ExchangeRate").GetValueOrDefault(),
                        RateTypeId = getExchangeRateRequest.RateTypeId,
                        TransactionDate = getExchangeRateRequest.TransactionDate
                    }
                };
            }
        }

        /// <summary>
        /// Returns fixed product details plus extended details from the database for the company
        /// database named by company. This call does not throw for database failures: any exception
        /// is logged and written into Extended.State, and the fixed fields are still returned.
        /// CreateAsync is called without a context here, unlike the other methods.
        /// </summary>
        public static async Task<Info> GetInfoAsync(string company) {
            var info = new Info {
                Company = "Example Software, Inc.",
                Copyright = "Copyright © Example Software, Inc. 1999-2022",
                FileVersion = "1.0.1",
                Product = "Project Cost",
                ReleaseDate = "2022-10-31",
                Title = "Web Suite API & Viewers",
                Version = "1.0.1.0",
                Extended = new ExtendedInfo()
            };
            // The try covers opening the connection as well, so an unreachable database still
            // yields a result whose State starts with "Exception: ".
            try {
                using (var dataAccess = await DataAccess.CreateAsync().ConfigureAwait(false))
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetExtendedInfo)) {
                    sqlCommand.AddString("@CompanyDbName", 100, company);
                    // The four string parameters added without values are outputs. Their lengths,
                    // 100 and 20, bound what can come back.
                    sqlCommand.AddString("@Company", 100);
                    sqlCommand.AddString("@System", 100);
                    sqlCommand.AddString("@GPVersion", 20);
                    sqlCommand.AddString("@PCVersion", 20);
                    await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                    // When the company output is null, the result depends on the argument. With
                    // company null, GPCompany stays null; with any non-null name the database did
                    // not resolve, GPCompany becomes "Invalid Company".
                    info.Extended.GPCompany = sqlCommand.GetString("@Company") ?? (company == null ? null: "Invalid Company");
                    info.Extended.GPSystem = sqlCommand.GetString("@System");
                    info.Extended.GPVersion = sqlCommand.GetString("@GPVersion");
                    info.Extended.PCVersion = sqlCommand.GetString("@PCVersion");
                    // State becomes "OK" only after every output has been read, so it marks a full
                    // success.
                    info.Extended.State = "OK";
                }
            } catch (Exception e) {
                // Any fields assigned before the failure keep their values. State then carries
                // only the exception message, not its type or stack.
                await Log.WarnAsync("Exception", null, e).ConfigureAwait(false);
                info.Extended.State = "Exception: " + e.Message;
            }
            return info;
        }

        /// <summary>
        /// Looks up rate rows for one pay code, task, transaction type and date on behalf of the
        /// context user. Every returned row becomes one entry, and no rows yields an empty
        /// collection. Dates cross the database boundary through ToGpDate on the way in and
        /// FromGpDate on the way out.
        /// </summary>
        public static async Task<GetPayCodeRatesResponse> GetPayCodeRatesAsync(GetPayCodeRatesRequest getPayCodeRatesRequest, DataAccessContext context) {
            var payCodeRatesCollection = new PayCodeRatesCollection();
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetPayCodeRates)) {
                sqlCommand.AddString("@PayCodeID", 6, getPayCodeRatesRequest.PayCodeId);
                // The look-back in days comes from application settings, not from the request, so
                // every caller uses the same value.
                sqlCommand.AddInt("@PayPeriodReturnDays", DataAccess.AppSettings.PayPeriodReturnDays);
                sqlCommand.AddInt("@TaskNumber", getPayCodeRatesRequest.TaskNumber);
                // The request date is converted with ToGpDate before it is sent; ValidFromDate and
                // ValidToDate are converted back with FromGpDate when read.
                sqlCommand.AddDateTime("@TransactionDate", getPayCodeRatesRequest.TransactionDate.ToGpDate());
                sqlCommand.AddShort("@TransactionType", (short)getPayCodeRatesRequest.TransactionType);
                sqlCommand.AddString("@UserID", 15, context.UserId);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) { 
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        // PayCodeId, TaskNumber and TransactionType echo the request. RateFound,
                        // Editable and UseMarkup come from each row.
                        var payCodeRates = new PayCodeRates {
                            BillingRate = reader.GetDecimal( "BillingRate"),
                            CostRate = reader.GetDecimal( "CostRate"),
                            Editable = reader.GetBoolean( "Editable"),
                            MarkupPercent = reader.GetDecimal( "MarkupPercent"),
                            PayCodeId = getPayCodeRatesRequest.PayCodeId,
                            RateFound = reader.GetBoolean( "RateFound"),
                            TaskNumber = getPayCodeRatesRequest.TaskNumber,
                            TransactionType = getPayCodeRatesRequest.TransactionType,
                            UseMarkup = reader.GetBoolean( "UseMarkup"),
                            ValidFromDate = reader.GetDateTime( "ValidFromDate").FromGpDate(),
                            ValidToDate = reader.GetDateTime( "ValidToDate").FromGpDate()
                        };
                        payCodeRatesCollection.Add(payCodeRates);
                    };
                }
                return new GetPayCodeRatesResponse {
                    PayCodeRates = payCodeRatesCollection
                };
            };
        }

        /// <summary>
        /// Reads a pay group and its pay periods from two result sets of one command. The first row
        /// of the first set is the group header; the second set holds the periods. A missing header
        /// logs a warning under the login user and returns null.
        /// </summary>
        public static async Task<GetPayGroupResponse> GetPayGroupAsync(string payGroupId, DataAccessContext context) {
            PayGroup payGroup;
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetPayGroup)) {
                sqlCommand.AddString("@PayGroupID", 15, payGroupId);
                sqlCommand.AddInt("@PayPeriodReturnDays", DataAccess.AppSettings.PayPeriodReturnDays);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    if (await reader.ReadAsync().ConfigureAwait(false)) {
                        payGroup = new PayGroup {
                            PayGroupId = reader.GetString( "PayGroupID"),
                            PayGroupDescription = reader.GetString( "PayGroupDescription"),
                            PayPeriods = new PayPeriodCollection()
                        };
                        // If the command returns no second result set, PayPeriods stays an empty
                        // collection and the group is still returned.
                        if (await reader.NextResultAsync().ConfigureAwait(false))
                            while (await reader.ReadAsync().ConfigureAwait(false)) {
                                var payPeriod = new PayPeriod {
                                    PeriodBegin = reader.GetDateTime( "PeriodBegin"),
                                    PeriodEnd = reader.GetDateTime( "PeriodEnd"),
                                    TimeClosed = reader.GetBoolean( "TimeClosed"),
                                    ExpenseClosed = reader.GetBoolean( "ExpenseClosed")
                                };
                                payGroup.PayPeriods.Add(payPeriod);
                            }
                    } else {
                        // The warning includes the requested id, so a lookup for "ABC" that finds
                        // nothing logs "Pay Group not found: ABC".
                        await Log.WarnAsync("Pay Group not found: " + payGroupId, context.LoginUserId).ConfigureAwait(false);
                        return null;
                    }
                }
                return new GetPayGroupResponse {
                    PayGroup = payGroup, 
                };
            };
        }

        public static async Task<GetProjectsResponse> GetProjectsAsync(DataAccessContext context) {
            var projects = new ProjectCollection();
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(GetProjectSql(dataAccess))) {
                sqlCommand.AddString("@UserID", 15, context.UserId);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        var project = new Project {
                            ExpenseAllowed = reader.GetBoolean( "ExpenseAllowed"),
                            ProjectDescription = reader.GetString( "ProjectDescription"),
                            ProjectId = reader.GetString( "ProjectID"),
                            ProjectNumber = reader.GetInt( "ProjectNumber"),
                            TimeAllowed = reader.GetBoolean( "TimeAllowed")
                        };
                        projects.Add(project);
                    }
                }
            }
            return new GetProjectsResponse {
                Projects = projects
            };
        }

        /// <summary>
        /// Maps the two company flags to one of three statements. Security on with the function
        /// gives the function variant; security on without it gives the view variant; security off
        /// gives the plain statement whatever HasProjectSecurityFunction holds. GetTaskSql makes
        /// the same mapping for tasks, testing the flags in the other order.
        /// </summary>
        internal static string GetProjectSql(DataAccess dataAccess) {
            if (dataAccess.CurrentCompany.ProjectSecurityEnabled && dataAccess.CurrentCompany.HasProjectSecurityFunction) {
                return Sql.GetProjects_SecurityFunction;
            } else if (dataAccess.CurrentCompany.ProjectSecurityEnabled) {
                return Sql.GetProjects_SecurityView;
            } else {
                return Sql.GetProjects;
            }
        }

        /// <summary>
        /// Reads every reason code with no parameters; an empty table yields an empty collection.
        /// </summary>
        public static async Task<GetReasonCodesResponse> GetReasonCodesAsync(DataAccessContext context) {
            var reasonCodes = new ReasonCodeCollection();
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetReasonCodes)) {
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        var reasonCode = new ReasonCode {
                            ReasonCodeDescription = reader.GetString( "ReasonCodeDescription"),
                            ReasonCodeId = reader.GetString( "ReasonCodeID"),
                            ReasonNote = reader.GetString( "ReasonNote")
                        };
                        reasonCodes.Add(reasonCode);
                    }
                }
            }
            return new GetReasonCodesResponse {
                ReasonCodes = reasonCodes
            };
        }

        /// <summary>
        /// Reads all reason messages for one transaction. Three numeric columns are cast straight
        /// to UserType, ReasonAction and TransactionType, with no offset, unlike the currency
        /// symbol codes in GetCompanyAsync. TransactionNumber is read from each row rather than
        /// copied from the request.
        /// </summary>
        public static async Task<GetReasonMessagesResponse> GetReasonMessagesAsync(GetReasonMessagesRequest getReasonMessagesRequest, DataAccessContext context) {
            var reasonMessageCollection = new ReasonMessageCollection();
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetReasonMessages)) {
                sqlCommand.AddInt("@TransactionNumber", getReasonMessagesRequest.TransactionNumber);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) { 
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        var reasonMessage = new ReasonMessage {
                            AuthorUserId = reader.GetString( "AuthorUserID"),
                            AuthorUserName = reader.GetString( "AuthorUserName"),
                            AuthorUserType = (UserType)reader.GetShort( "AuthorUserType"),
                            ReasonAction = (ReasonAction)reader.GetShort( "ReasonAction"),
                            ReasonCodeDescription = reader.GetString( "ReasonCodeDescription"),
                            ReasonCodeId = reader.GetString( "ReasonCodeID"),
                            ReasonMessageDateTime = reader.GetDateTime( "ReasonMessageDateTime"),
                            ReasonNote = reader.GetString( "ReasonNote"),
                            RespondToMessageNumber = reader.GetInt( "RespondToMessageNumber"),
                            TransactionNumber = reader.GetInt( "TransactionNumber"),
                            TransactionType = (TransactionType)reader.GetShort( "TransactionType")
                        };
                        reasonMessageCollection.Add(reasonMessage);
                    };
                }
                return new GetReasonMessagesResponse {
                    ReasonMessages = reasonMessageCollection
                };
            };
        }

        /// <summary>
        /// Returns the record note of one transaction only when it belongs to the context user. No
        /// row logs a warning and returns null; a row owned by another user throws
        /// BadRequestException. On success the response carries the note and the requested
        /// transaction number.
        /// </summary>
        public static async Task<GetRecordNoteResponse> GetRecordNoteAsync(GetRecordNoteRequest getRecordNoteRequest, DataAccessContext context) {
            RecordNote recordNote = null;
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetRecordNote)) {
                sqlCommand.AddInt("@TransactionNumber", getRecordNoteRequest.TransactionNumber);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    if (await reader.ReadAsync().ConfigureAwait(false)) {
                        // Ownership is compared with ordinal case-insensitive rules, so a stored
                        // "SA" matches a context user "sa".
                        if (reader.GetString( "UserID").Equals(context.UserId, StringComparison.OrdinalIgnoreCase)) {
                            // A null note time is replaced by DateTimeExtensions.Empty, and
                            // NoteOperation starts as None for a note just read.
                            recordNote = new RecordNote {
                                NoteDateTime = reader.GetDateTimeOrNull("NoteDateTime") ?? DateTimeExtensions.Empty,
                                NoteOperation = NoteOperation.None,
                                NoteText = reader.GetString( "NoteText")
                            };
                        } else {
                            // Throwing here, rather than returning null, lets the caller tell a
                            // note owned by someone else from a missing note.
                            throw new BadRequestException("Record note does not belong to current user");
                        }
                    } else {
                        await Log.WarnAsync($"Record Note not found for transaction: {getRecordNoteRequest.TransactionNumber}", context.LoginUserId).ConfigureAwait(false);
                        return null;
                    }
                }
                return new GetRecordNoteResponse {
                    RecordNote = recordNote, 
                    TransactionNumber = getRecordNoteRequest.TransactionNumber
                };
            };
        }

        /// <summary>
        /// Lists the tasks of one project that the context user may see. The statement is chosen by
        /// GetTaskSql, and the hierarchy fields ParentNumber, TaskLevel and Sequence are passed
        /// through exactly as read. The list keeps the query's row order.
        /// </summary>
        public static async Task<GetTasksResponse> GetTasksAsync(GetTasksRequest getTasksRequest, DataAccessContext context) {
            var tasks = new TaskCollection();
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(GetTaskSql(dataAccess))) {
                sqlCommand.AddString("@UserID", 15, context.UserId);
                sqlCommand.AddInt("@ProjectNumber", getTasksRequest.ProjectNumber);
                using (var reader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false)) {
                    while (await reader.ReadAsync().ConfigureAwait(false)) {
                        // PT is the alias for the V2 contract Task, used so it does not clash with
                        // System.Threading.Tasks.Task.
                        var task = new PT {
                            BillingAllowed = reader.GetBoolean( "BillingAllowed"),
                            DefaultBillingDescription = reader.GetString( "DefaultBillingDescription"),
                            DefaultTransactionDescription = reader.GetString( "DefaultTransactionDescription"),
                            ExpenseAllowed = reader.GetBoolean( "ExpenseAllowed"),
                            ParentNumber = reader.GetInt( "ParentNumber"),
                            ProjectId = reader.GetString( "ProjectID"),
                            Sequence = reader.GetInt( "Sequence"),
                            TaskDescription = reader.GetString( "TaskDescription"),
                            TaskId = reader.GetString( "TaskID"),
                            TaskLevel = reader.GetInt( "TaskLevel"),
                            TaskNumber = reader.GetInt( "TaskNumber"),
                            TimeAllowed = reader.GetBoolean( "TimeAllowed")
                        };
                        tasks.Add(task);
                    };
                }
            }
            return new GetTasksResponse {
                Tasks = tasks,
            };
        }

        /// <summary>
        /// Gives the same three-way result as GetProjectSql: security off gives the plain
        /// statement, and security on gives the function or view variant depending on
        /// HasProjectSecurityFunction.
        /// </summary>
        internal static string GetTaskSql(DataAccess dataAccess) {
            if (!dataAccess.CurrentCompany.ProjectSecurityEnabled) {
                return Sql.GetTasks;
            } else if (dataAccess.CurrentCompany.HasProjectSecurityFunction) {
                return Sql.GetTasks_SecurityFunction;
            } else {
                return Sql.GetTasks_SecurityView;
            }
        }

        /// <summary>
        /// Writes a client error to the error log and returns the error number the database
        /// assigns. Company and user come from the request, not from the context. Location, script
        /// name, product name and product version are fixed values. The second argument to
        /// CreateAsync is passed only here; its effect is not visible in this code.
        /// </summary>
        public static async Task<LogClientErrorResponse> LogClientErrorAsync(LogClientErrorRequest logClientErrorRequest, DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context, true).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveErrorLog)) {
                sqlCommand.AddString("@DatabaseName", 30, logClientErrorRequest.CompanyId);
                // The error text is declared with length 5000.
                sqlCommand.AddString("@ErrorDetail", 5000, logClientErrorRequest.ErrorMessage);
                // Output only: after execution it holds the number assigned to the new log entry.
                sqlCommand.AddInt("@ErrorNumber");
                sqlCommand.AddString("@Location", 80, "Web Client");
                sqlCommand.AddString("@ScriptName", 80, string.Empty);
                sqlCommand.AddString("@ProductName", 80, "Web Suite API & Viewers");
                sqlCommand.AddString("@ProductVersion", 80, "1.0.1 (2022-10-31)");
                sqlCommand.AddString("@UserID", 15, logClientErrorRequest.UserId);
                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                int? errorNumber;
                // A null error number skips the response, so the method returns null instead.
                if ((errorNumber = sqlCommand.GetInt("@ErrorNumber")) != null)
                    return new LogClientErrorResponse {
                        ErrorNumber = errorNumber.Value
                    };
            }
            return null;
        }

        public static async Task<SaveAttachmentResponse> SaveAttachmentAsync(SaveAttachmentRequest saveAttachmentRequest, DataAccessContext context) {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveAttachment)) {
                sqlCommand.AddString("@AttachmentName", 80, saveAttachmentRequest.AttachmentName);
                sqlCommand.AddShort("@TempAttachmentNumber", (short)saveAttachmentRequest.AttachmentNumber);
                sqlCommand.AddString("@AttachmentType", 10, saveAttachmentRequest.AttachmentType);
                sqlCommand.AddString("@Comment", 60, saveAttachmentRequest.Comment);
                sqlCommand.AddShort("@TotalParts", (short)saveAttachmentRequest.TotalParts);
                sqlCommand.AddInt("@TransactionNumber", saveAttachmentRequest.TransactionNumber);
                // The last three parameters are outputs: the assigned number, an error flag and an
                // error message of up to 255 characters.
                sqlCommand.AddShort("@AttachmentNumber");
                sqlCommand.AddBoolean("@Error");
                sqlCommand.AddString("@ErrorMessage", 255);
                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                // Comparing with true treats a null error flag as success. A reported error is
                // logged with the database's message and then thrown as a plain Exception, not
                // BadRequestException.
                if (sqlCommand.GetBoolean("@Error") == true) {
                    var errorMessage = sqlCommand.GetString("@ErrorMessage");
                    await Log.WarnAsync("Save attachment error: " + errorMessage, context.LoginUserId).ConfigureAwait(false);
                    throw new Exception("Error saving attachment: " + errorMessage);
                }
                // A null number output becomes 0 through GetValueOrDefault.
                return new SaveAttachmentResponse {
                    AttachmentNumber = sqlCommand.GetShort("@AttachmentNumber").GetValueOrDefault()
                };
            }
        }

        /// <summary>
        /// Stores one part of an attachment after an optional integrity check, then enforces the
        /// size limit from application settings. The return type is fully qualified for the same
        /// reason as in ChangeAttachmentsAsync.
        /// </summary>
        public static async System.Threading.Tasks.Task SaveAttachmentPartAsync(SaveAttachmentPartRequest saveAttachmentPartRequest, DataAccessContext context) {
            // Verification runs only when a non-empty checksum is supplied; a null or zero-length
            // checksum skips it entirely.
            if (saveAttachmentPartRequest.Checksum != null && saveAttachmentPartRequest.Checksum.Length > 0)
                using (var sha1 = new SHA1CryptoServiceProvider()) {
                    // The SHA-1 of the received bytes must equal the supplied checksum byte for
                    // byte. A mismatch is logged and throws BadRequestException before any
                    // connection is opened, so nothing is stored.
                    if (!sha1.ComputeHash(saveAttachmentPartRequest.AttachmentPart).ArrayEquals(saveAttachmentPartRequest.Checksum)) {
                        await Log.WarnAsync("Checksums do not match", context.LoginUserId).ConfigureAwait(false);
                        throw new BadRequestException("Checksums do not match");
                    }
                };
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveAttachmentPart)) {
                // Attachment number and part number are cast to short, so both must fit in short's
                // range.
                sqlCommand.AddShort("@AttachmentNumber", (short)saveAttachmentPartRequest.AttachmentNumber);
                sqlCommand.AddImage("@AttachmentPart", saveAttachmentPartRequest.AttachmentPart);
                sqlCommand.AddShort("@AttachmentPartNumber", (short)saveAttachmentPartRequest.AttachmentPartNumber);
                sqlCommand.AddInt("@TransactionNumber", saveAttachmentPartRequest.TransactionNumber);
                // Output parameters: the total size the statement reports, an error flag and an
                // error message of up to 255 characters.
                sqlCommand.AddBigInt("@TotalSize");
                sqlCommand.AddBoolean("@Error");
                sqlCommand.AddString("@ErrorMessage", 255);
                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
                // Handled like SaveAttachmentAsync: a null flag counts as success, and a reported
                // error is logged and thrown as a plain Exception.
                if (sqlCommand.GetBoolean("@Error") == true) {
                    var errorMessage = sqlCommand.GetString("@ErrorMessage");
                    await Log.WarnAsync("Save attachment part error: " + errorMessage, context.LoginUserId).ConfigureAwait(false);
                    throw new Exception("Error saving attachment: " + errorMessage);
                }
                // The size check runs only after the statement has executed, so it reports an
                // over-limit total to the caller. What happens to the part already sent is decided
                // by the statement, not here.
                var totalSize = sqlCommand.GetBigInt("@TotalSize");
                // A null total is treated as a server-side failure and throws a plain Exception.
                if (totalSize == null) {
                    await Log.WarnAsync("Error retrieving total size", context.LoginUserId).ConfigureAwait(false);
                    throw new Exception("Error retrieving total size");
                } else if (totalSize > DataAccess.AppSettings.MaxAttachmentSize) {
                    await Log.WarnAsync("Attachment exceeds maximum size allowed", context.LoginUserId).ConfigureAwait(false);
                    throw new BadRequestException("Attachment exceeds maximum size allowed");
                }
            }
        }
    }
}
