/*
 * Converts bank statement files into statement transactions, deletes time and expense
 * transactions, lists the users a login user may emulate, and reads one expense transaction with
 * its rates. Each method opens its own DataAccess from the caller's DataAccessContext, runs one
 * SQL statement from the Sql class, and maps rows or output parameters into V2 data contracts.
 * Deletion and the expense read then call CompanyModel to remove attachments or look up pay code
 * rates, so the database step comes first in both. Business failures surface as
 * BadRequestException, while a missing user or a null rates response raises a plain Exception.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using IxsaRen.Common;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    public partial class TimeExpenseModel
    {
        public static async Task<GetStatementTransactionsResponse> ConvertOfxDocumentToStatementTransactionsAsync(string ofxDocument, DataAccessContext context)
        {
            var getUserResponse = await UserModel.GetUserAsync(context).ConfigureAwait(false);

            // A null response stops the import before any database connection is opened.
            if (getUserResponse is null)
            {
                throw new Exception("User not found");
            }

            var statementTransactions = new StatementTransactionCollection();

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.ConvertXmlToStatementTransactions))
                {
                    XmlDocument doc = null;

                    // The major version picks the parsing path: 1 for SGML-style OFX and 2 for
                    // XML. Any other value is rejected with the "(1)" message.
                    var ofxVersionMajor = GetOfxVersionMajor(ofxDocument);

                    switch (ofxVersionMajor)
                    {
                        case 1: // OFX 1.x (dump raw OFX and convert from SGML to XML) (http://www.ofx.net/down/ofx1.0.3.pdf section 3)
                            // The string is encoded as UTF-8 bytes so the stream-based helpers can
                            // read it. StreamReader decodes UTF-8 by default, so the text comes
                            // back as written.
                            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(ofxDocument)))
                            {
                                using (var reader = new StreamReader(stream))
                                {
                                    // Both helpers share this reader, so the order matters:
                                    // conversion starts from wherever FindStartOfSgml leaves the
                                    // reader's position.
                                    FindStartOfSgml(reader);
                                    doc = ConvertSgmlToXml(reader);
                                }
                            }
                            break;

                        case 2: // OFX 2.x (XML) (http://www.ofx.net/down/ofx2.2.pdf section 2.3)
                            // OFX 2 is already XML and is loaded directly. Malformed input makes
                            // LoadXml throw an XmlException instead of reaching the null check
                            // below.
                            doc = new XmlDocument();
                            doc.LoadXml(ofxDocument);
                            break;

                        default:
                            throw new BadRequestException("Not a valid OFX document (1)");
                    }

                    // Only the OFX 1 path can leave doc null here, when the conversion produces no
                    // document. The "(2)" suffix separates this case from an unsupported version.
                    if (doc is null)
                    {
                        throw new BadRequestException("Not a valid OFX document (2)");
                    }

                    command.AddString("@Xml", -1, doc.OuterXml);
                    // This flag is the only user setting the conversion statement receives.
                    command.AddBoolean("@CreditsAllowed", getUserResponse.User.NegativeExpenseAllowed);

                    using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await reader.ReadAsync().ConfigureAwait(false))
                        {
                            // BillingDescription is read three times. It is kept as-is in
                            // BillingDescription and OriginalDescription and reshaped by
                            // ToTransactionDescription for TransactionDescription, so the
                            // unmodified text stays available in OriginalDescription. Exclude,
                            // ProjectInvalid and TaskInvalid all start false, and TaskNumber
                            // starts at 0.
                            var statementTransaction = new StatementTransaction
                            {
                                AccountType = reader.GetString("AccountType"),
                                BillingDescription = reader.GetString("BillingDescription"),
                                CardName = string.Empty,
                                Exclude = false,
                                FinancialInstitution = reader.GetString("FinancialInstitution"),
                                IsCredit = reader.GetBoolean("IsCredit"),
                                IsDuplicate = reader.GetBoolean("IsDuplicate"),
                                IsUserImported = true,
                                Last4 = reader.GetString("Last4"),
                                NameOnCard = string.Empty,
                                OriginalDescription = reader.GetString("BillingDescription"),
                                PostedDate = reader.GetDateTime("PostedDate"),
                                ProjectDescription = string.Empty,
                                ProjectId = string.Empty,
                                ProjectInvalid = false,
                                TaskDescription = string.Empty,
                                TaskId = string.Empty,
                                TaskInvalid = false,
                                TaskNumber = 0,
                                TransactionAmount = reader.GetDecimal("TransactionAmount"),
                                TransactionDate = reader.GetDateTime("TransactionDate"),
                                TransactionDescription = reader.GetString("BillingDescription").ToTransactionDescription(),
                                TransactionId = reader.GetString("TransactionID"),
                                TransactionIdHash = reader.GetString("TransactionIDHash"),
                                TransactionType = reader.GetString("TransactionType"),
                                UserId = context.UserId
                            };

                            statementTransactions.Add(statementTransaction);
                        }
                    }
                }
            }

            // A statement that yields no rows gives an empty collection, not null.
            return new GetStatementTransactionsResponse
            {
                StatementTransactions = statementTransactions
            };
        }

        public static async System.Threading.Tasks.Task DeleteExpenseTransactionAsync(DeleteTransactionRequest deleteTransactionRequest, DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.DeleteTransaction))
                {
                    command.AddInt("@TransactionNumber", deleteTransactionRequest.TransactionNumber);
                    command.AddString("ReasonCodeID", 20, deleteTransactionRequest.ReasonCodeId);
                    // Line endings are changed to CR before truncation, so the 264 limit counts
                    // the stored form. For example, "a\r\nb" becomes "a\rb" (three characters),
                    // and a 300-character note keeps its first 264.
                    command.AddString("@ReasonNote", 264, deleteTransactionRequest.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264));
                    command.AddInt("@RespondToMessageNumber", deleteTransactionRequest.RespondToMessageNumber);
                    command.AddString("@UserID", 15, context.UserId);
                    // @Error and @ErrorMessage are added without values and are read back after
                    // execution as the statement's result.
                    command.AddBoolean("@Error");
                    command.AddString("@ErrorMessage", 255);

                    await command.ExecuteNonQueryAsync().ConfigureAwait(false);

                    // Comparing with != true treats both false and a null flag as success, so
                    // attachments are deleted unless the statement explicitly reported an error.
                    if (command.GetBoolean("@Error") != true)
                    {
                        // An empty ChangedAttachments with DeleteAllAttachments set asks for all
                        // attachments of this transaction number to be removed; CompanyId and
                        // UserId are passed blank.
                        await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest
                        {
                            ChangedAttachments = new ChangedAttachmentCollection(),
                            CompanyId = string.Empty,
                            DeleteAllAttachments = true,
                            TransactionNumber = deleteTransactionRequest.TransactionNumber,
                            UserId = string.Empty
                        }, context).ConfigureAwait(false);
                    }
                    else
                    {
                        // The message supplied by SQL goes back to the caller as a bad request,
                        // and attachments are left untouched.
                        throw new BadRequestException(command.GetString("@ErrorMessage"));
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as DeleteExpenseTransactionAsync; one statement deletes either kind, as in the
        /// SOAP service.
        /// </summary>
        public static async System.Threading.Tasks.Task DeleteTimeTransactionAsync(DeleteTransactionRequest deleteTransactionRequest, DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.DeleteTransaction))
                {
                    command.AddInt("@TransactionNumber", deleteTransactionRequest.TransactionNumber);
                    command.AddString("ReasonCodeID", 20, deleteTransactionRequest.ReasonCodeId);
                    // The same CR normalization and 264-character cut as the expense path, so both
                    // kinds store notes in one form.
                    command.AddString("@ReasonNote", 264, deleteTransactionRequest.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264));
                    command.AddInt("@RespondToMessageNumber", deleteTransactionRequest.RespondToMessageNumber);
                    command.AddString("@UserID", 15, context.UserId);
                    command.AddBoolean("@Error");
                    command.AddString("@ErrorMessage", 255);

                    // Attachment removal below waits for this statement to finish and depends on
                    // its @Error output.
                    await command.ExecuteNonQueryAsync().ConfigureAwait(false);

                    if (command.GetBoolean("@Error") != true)
                    {
                        await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest
                        {
                            ChangedAttachments = new ChangedAttachmentCollection(),
                            CompanyId = string.Empty,
                            DeleteAllAttachments = true,
                            TransactionNumber = deleteTransactionRequest.TransactionNumber,
                            UserId = string.Empty
                        }, context).ConfigureAwait(false);
                    }
                    else
                    {
                        // On failure, nothing beyond the SQL statement has run for this request.
                        throw new BadRequestException(command.GetString("@ErrorMessage"));
                    }
                }
            }
        }

        /// <summary>
        /// Lists the users the login user may act as within the context company. Membership is
        /// checked against LoginUser.Companies using context.CompanyId. The query is keyed by the
        /// login user's id, not the emulated user's id, together with that company's enterprise
        /// module registration.
        /// </summary>
        public static async Task<GetEmulateUsersResponse> GetEmulateUsersAsync(DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context, true).ConfigureAwait(false))
            {
                // If the login user has no entry for the context company, EmulateUsers is null.
                // The response is still returned rather than raising an error.
                // The list is read as the SOAP operation reads it (GetEmulateUsers for the login user).
                EmulateUserCollection emulateUsers = null;

                if (dataAccess.LoginUser.Companies.Any(c => c.CompanyId == context.CompanyId))
                {
                    emulateUsers = new EmulateUserCollection();

                    using (var command = dataAccess.CreateSqlCommand(Sql.GetEmulateUsers))
                    {
                        command.AddString("@LoginUserID", 15, context.LoginUserId);
                        // Registration is looked up for context.CompanyId, the same company
                        // checked above, and only its EnterpriseSuiteModuleRegistered flag is
                        // sent.
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", new Registration(context, context.CompanyId).EnterpriseSuiteModuleRegistered);

                        using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                        {
                            while (await reader.ReadAsync().ConfigureAwait(false))
                            {
                                // Each row adds one entry with its UserID and UserName. A query
                                // with no rows gives an empty, non-null collection, unlike the
                                // missing-company case.
                                emulateUsers.Add(new EmulateUser { UserId = reader.GetString("UserID"), UserName = reader.GetString("UserName") });
                            }
                        }
                    }
                }

                return new GetEmulateUsersResponse
                {
                    EmulateUsers = emulateUsers
                };
            }
        }

        /// <summary>
        /// Reads one transaction row and builds the expense, its project and task, an optional
        /// exchange rate and the pay code rates valid on the transaction date. Returns null when no
        /// row exists, and throws BadRequestException when the row is not an expense or no valid
        /// rate is found. transaction, project and task are assigned only in the expense branch;
        /// every other branch returns or throws, which is what allows them to be returned at the
        /// end.
        /// </summary>
        public static async Task<GetExpenseTransactionResponse> GetExpenseTransactionAsync(int transactionNumber, DataAccessContext context)
        {
            ExpenseTransaction transaction;
            PayCodeRates payCodeRates = null;
            ExchangeRate exchangeRate = null;
            Project project;
            WebSuite.DataContracts.V2.Task task;

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.GetTransaction))
                {
                    command.AddInt("@TransactionNumber", transactionNumber);

                    using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        if (await reader.ReadAsync().ConfigureAwait(false))
                        {
                            // The short column is compared with the enum value cast to int, so a
                            // row of any other transaction type is rejected rather than mapped as
                            // an expense.
                            if (reader.GetShort("TransactionType") == (int)TransactionType.Expense)
                            {
                                // Reason fields and RespondToMessageNumber are blank because they
                                // belong to delete requests, and SubmittedDateTime stays at its
                                // default. Empty user-defined dates become null through
                                // ToNullIfEmpty. BillingDescription line endings are changed to CR
                                // and its surrounding whitespace is trimmed.
                                transaction = new ExpenseTransaction
                                {
                                    BillingDescription = reader.GetString("BillingDescription").ReplaceLineEndings(LineEnding.Cr).Trim(),
                                    BillingExtendedAmount = reader.GetDecimal("BillingExtendedAmount"),
                                    BillingIsApproved = reader.GetBoolean("BillingIsApproved"),
                                    BillingQuantity = reader.GetDecimal("BillingQuantity"),
                                    BillingUnitAmount = reader.GetDecimal("BillingUnitAmount"),
                                    CostCategory = reader.GetShort("CostCategory"),
                                    CostCategoryString = reader.GetString("CostCategoryString"),
                                    CostExtendedAmount = reader.GetDecimal("CostExtendedAmount"),
                                    CostIsApproved = reader.GetBoolean("CostIsApproved"),
                                    CostQuantity = reader.GetDecimal("CostQuantity"),
                                    CostUnitAmount = reader.GetDecimal("CostUnitAmount"),
                                    CreditCardName = reader.GetString("CreditCardName"),
                                    CurrencyId = reader.GetString("CurrencyID"),
                                    ExchangeDateTime = reader.GetDateTime("ExchangeDateTime"),
                                    ExchangeRate = reader.GetDecimal("ExchangeRate"),
                                    ExchangeTableId = reader.GetString("ExchangeTableID"),
                                    HasAttachment = reader.GetBoolean("HasAttachment"),
                                    HasNote = reader.GetBoolean("HasNote"),
                                    IsoCurrencyCode = reader.GetString("IsoCurrencyCode"),
                                    IsOpen = reader.GetBoolean("IsOpen"),
                                    IsRejected = reader.GetBoolean("IsRejected"),
                                    LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber"),
                                    NontaxableAmount = reader.GetDecimal("NontaxableAmount"),
                                    OriginatingBillingExtendedAmount = reader.GetDecimal("OriginatingBillingExtendedAmount"),
                                    OriginatingBillingUnitAmount = reader.GetDecimal("OriginatingBillingUnitAmount"),
                                    OriginatingCostExtendedAmount = reader.GetDecimal("OriginatingCostExtendedAmount"),
                                    OriginatingCostUnitAmount = reader.GetDecimal("OriginatingCostUnitAmount"),
                                    PayCodeId = reader.GetString("PayCodeID"),
                                    PayGroupId = reader.GetString("PayGroupID"),
                                    ProjectId = reader.GetString("ProjectID"),
                                    PurchaseTaxId = reader.GetString("PurchaseTaxID"),
                                    ReasonCodeId = string.Empty,
                                    ReasonNote = string.Empty,
                                    RespondToMessageNumber = 0,
                                    StatementTransaction = null, // Expense.StatementTransaction is no longer returned because linked transactions are not supported in V2.
                                    SubCostCategory = reader.GetShort("SubCostCategory"),
                                    SubCostCategoryString = reader.GetString("SubCostCategoryString"),
                                    SubmittedDateTime = default(DateTime),
                                    TaskId = reader.GetString("TaskID"),
                                    TaskNumber = reader.GetInt("Task_TaskNumber"),
                                    TransactionDate = reader.GetDateTime("TransactionDate"),
                                    TransactionDescription = reader.GetString("TransactionDescription"),
                                    TransactionNumber = reader.GetInt("TransactionNumber"),
                                    UserDefinedCurrency1 = reader.GetDecimal("UserDefinedCurrency1"),
                                    UserDefinedCurrency2 = reader.GetDecimal("UserDefinedCurrency2"),
                                    UserDefinedDate1 = reader.GetDateTime("UserDefinedDate1").ToNullIfEmpty(),
                                    UserDefinedDate2 = reader.GetDateTime("UserDefinedDate2").ToNullIfEmpty(),
                                    UserDefinedString1 = reader.GetString("UserDefinedString1"),
                                    UserDefinedString2 = reader.GetString("UserDefinedString2"),
                                    UserId = reader.GetString("UserID"),
                                    VendorInvoiceNumber = reader.GetString("VendorInvoiceNumber")
                                };
                                // Project and task come from the same reader row. task.TaskNumber
                                // is needed next for the pay code rate lookup.
                                ReadProjectAndTask(reader, out project, out task);

                                // An exchange rate is built only when the row names an exchange
                                // table; a blank or whitespace ExchangeTableId leaves ExchangeRate
                                // null in the response. The rate copies the transaction's
                                // currency, rate and dates, and reads only the rate type from the
                                // row.
                                if (!string.IsNullOrWhiteSpace(transaction.ExchangeTableId))
                                {
                                    exchangeRate = new ExchangeRate
                                    {
                                        CurrencyId = transaction.CurrencyId,
                                        ExchangeDateTime = transaction.ExchangeDateTime,
                                        ExchangeTableId = transaction.ExchangeTableId,
                                        Rate = transaction.ExchangeRate,
                                        RateTypeId = reader.GetString("ExchangeRateTypeID"),
                                        TransactionDate = transaction.TransactionDate
                                    };
                                }

                                // Rates are requested for the context company and context user,
                                // not the row's UserId, with the transaction's pay code, task and
                                // date.
                                var getPayCodeRatesResponse = await CompanyModel.GetPayCodeRatesAsync(new GetPayCodeRatesRequest
                                {
                                    CompanyId = context.CompanyId,
                                    PayCodeId = transaction.PayCodeId,
                                    TaskNumber = task.TaskNumber,
                                    TransactionDate = transaction.TransactionDate,
                                    TransactionType = TransactionType.Expense,
                                    UserId = context.UserId
                                }, context).ConfigureAwait(false);

                                if (getPayCodeRatesResponse is null)
                                {
                                    throw new Exception("GetPayCodeRates response is null");
                                }

                                // Keeps the first rate set valid on the transaction date. With two
                                // sets where only the second covers the date, the second is
                                // chosen; if none covers it, payCodeRates is null.
                                payCodeRates = getPayCodeRatesResponse.PayCodeRates.FirstOrDefault(r => r.IsValidForDate(transaction.TransactionDate));

                                // A null result and a result whose RateFound is false or null both
                                // reject the request.
                                if (payCodeRates?.RateFound != true)
                                {
                                    throw new BadRequestException("Pay Code Rates not found");
                                }
                            }
                            else
                            {
                                throw new BadRequestException("Invalid transaction type, not an expense transaction");
                            }
                        }
                        else
                        {
                            // The missing transaction number is logged against the login user
                            // before null is returned.
                            await Log.WarnAsync($"Transaction not found: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);

                            return null; // 404 Not Found
                        }
                    }
                }
            }

            // ExchangeRate may be null here, but PayCodeRates is always set because missing rates
            // throw above.
            return new GetExpenseTransactionResponse
            {
                ExchangeRate = exchangeRate,
                PayCodeRates = payCodeRates,
                Project = project,
                Task = task,
                Transaction = transaction
            };
        }
    }
}
