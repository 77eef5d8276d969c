/*
 * Partial service class that backs the approval screens and the password change. It fetches
 * transactions for review, resets approval data, saves approval decisions with their attachment
 * edits and rejection e-mails, applies attachment changes and changes the user's password. Each
 * public operation follows the same shape. It logs "Start", rejects a null request, builds a
 * DataAccessContext from the request, runs parameterised SQL through a DataAccess instance, and
 * turns failures into an error response instead of letting them escape. Approval_SaveTransactions
 * calls ChangeAttachments internally. The public ChangePassword decrypts its object argument and
 * hands it to the typed internal overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.ServiceModel;
using System.ServiceModel.Activation;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
  public partial class ProjectCostService : IProjectCostService
  {
    /// <summary>
    /// Picks one of six query variants from GetTransactionBy. For the task, user and customer
    /// variants, ParentNumber is passed as that number. Every variant is filtered by the caller's
    /// login id. Success returns the collected transactions, possibly an empty collection; failure
    /// returns a response built from an error message.
    /// </summary>
    public GetTransactionsResponse Approval_GetTransactions(GetTransactionsRequest getTransactionsRequest)
    {
      Log.Write(MethodBase.GetCurrentMethod(), "Start");
      if (getTransactionsRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new GetTransactionsResponse("GetTransactionsRequest is null");
      }
      // Declared outside both try blocks so the later catch handlers can log context.LoginUserId.
      // If building the context fails, the method returns before the second try, so the variable
      // is always assigned there.
      DataAccessContext context;
      try
      {
        context = GetDataAccessContext(getTransactionsRequest);
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
        return new GetTransactionsResponse(string.Format("Context error: {0}", ex.Message));
      }
      try
      {
        var transactions = new Collection<Transaction>();
        // Despite its name, this delegate adds no parameters. It executes the already prepared
        // command and appends one Transaction per row to the captured transactions collection.
        // Each case must therefore add all of its parameters before calling it.
        var addSqlParameters = (Action<SqlCommand>)delegate(SqlCommand cmd)
        {
          using (var reader = cmd.ExecuteReader())
          {
            while (reader.Read())
            {
              // Description is the transaction date in the current culture's short date pattern
              // ("d"), then ": ", then the transaction description text.
              transactions.Add(new Transaction
              {
                Description = reader.GetNullableDateTime("@TransactionDate").ToString("d") + ": " + reader.GetNullableString("@TransactionDescription"),
                TransactionNumber = reader.GetNullableInt32("@TransactionNumber")
              });
            }
          }
        };

        // now connect into DataAccess layer
        using (var dal = new DataAccess(context))
        {
          // Each case creates, fills and runs its own command, and disposes it before break. The
          // reader results are never shared between cases.
          switch (getTransactionsRequest.GetTransactionBy)
          {
            // ApprovalTaskNumber and ReviewApprovedTaskNumber share one statement and differ only in @WorkflowStatus (1 here,
            // 4 for billing). ApprovalUserNumber and ReviewApprovedUserNumber work the same way.
            case GetTransactionBy.ApprovalTaskNumber:
              // @ProcessUserID carries the login user id as a 15-character string. The same value
              // and length are used in every case of this switch.
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByTaskNumber))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                sqlCommand.AddInt("@WorkflowStatus", 1);
                sqlCommand.AddInt("@TaskNumber", getTransactionsRequest.ParentNumber);
                addSqlParameters(sqlCommand);
              }
              break;
            case GetTransactionBy.ApprovalUserNumber:
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByUserNumber))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                sqlCommand.AddInt("@WorkflowStatus", 1);
                sqlCommand.AddInt("@UserNumber", getTransactionsRequest.ParentNumber);
                addSqlParameters(sqlCommand);
              }
              break;
            // This variant sends no @WorkflowStatus, unlike the task and user variants.
            case GetTransactionBy.CustomerNumber:
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByCustomerNumber))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                sqlCommand.AddInt("@CustomerNumber", getTransactionsRequest.ParentNumber);
                addSqlParameters(sqlCommand);
              }
              break;
            // Only the login user id is sent here. ParentNumber is ignored for this variant.
            case GetTransactionBy.Rejection:
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByRejection))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                addSqlParameters(sqlCommand);
              }
              break;
            case GetTransactionBy.ReviewApprovedTaskNumber:
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByTaskNumber))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                sqlCommand.AddInt("@WorkflowStatus", 4);
                sqlCommand.AddInt("@TaskNumber", getTransactionsRequest.ParentNumber);
                addSqlParameters(sqlCommand);
              }
              break;
            case GetTransactionBy.ReviewApprovedUserNumber:
              using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.GetDetailTransactionsByUserNumber))
              {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                sqlCommand.AddInt("@WorkflowStatus", 4);
                sqlCommand.AddInt("@UserNumber", getTransactionsRequest.ParentNumber);
                addSqlParameters(sqlCommand);
              }
              break;
            // An unrecognised enum value returns an error before any SQL runs. The enclosing using
            // still disposes the DataAccess instance on this return.
            default:
              Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Invalid ByType\r\n{0}", OperationContext.Current.RequestContext.RequestMessage), context.LoginUserId);
              return new GetTransactionsResponse("GetHierarchyRequest.GetTransactionBy value is invalid");
          }
        }

        return new GetTransactionsResponse(transactions);
      }
      catch (LoginFailedException)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
        return new GetTransactionsResponse("Database connection failed");
      }
      catch (SqlException ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
        return new GetTransactionsResponse(SqlErrors.GetMessage(ex.Number));
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
        return new GetTransactionsResponse("Unexpected Exception");
      }
      finally
      {
        // Runs on every exit from the second try, including the default-case return. It does not
        // run for the null-request or context-error returns above it.
        Log.Write(MethodBase.GetCurrentMethod(), "End");
      }
    }

    /// <summary>
    /// Executes a single statement for the login user and returns an empty Response on success. The
    /// statement's effect on approval data lives entirely in the SQL text.
    /// </summary>
    public Response Approval_InitializeData(Request initializeDataRequest)
    {
      Log.Write(MethodBase.GetCurrentMethod(), "Start");
      if (initializeDataRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("InitializeDataRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new Response("InitializeDataRequest is null");
      }
      DataAccessContext context;
      try
      {
        context = GetDataAccessContext(initializeDataRequest);
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
        return new Response(string.Format("Context error: {0}", ex.Message));
      }
      try
      {
        using (var dal = new DataAccess(context))
        {
          using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.InitializeData))
          {
            sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
            // The affected row count is not used; only an exception marks failure.
            sqlCommand.ExecuteNonQuery();
          }
        }
        return new Response();
      }
      catch (LoginFailedException)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
        return new Response("Database connection failed");
      }
      catch (SqlException ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
        return new Response(SqlErrors.GetMessage(ex.Number));
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
        return new Response("Unexpected Exception");
      }
      finally
      {
        Log.Write(MethodBase.GetCurrentMethod(), "End");
      }
    }

    /// <summary>
    /// Saves each transaction with its own command. It collects per-transaction problems in a list
    /// instead of stopping at the first one, and queues rejection alerts that are sent once after
    /// the loop. Only an exception ends the loop early, and then the response carries a single
    /// message instead of the list.
    /// </summary>
    public SaveTransactionsResponse Approval_SaveTransactions(SaveTransactionsRequest saveTransactionsRequest)
    {
      Log.Write(MethodBase.GetCurrentMethod(), "Start");
      if (saveTransactionsRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("SaveTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new SaveTransactionsResponse("SaveTransactionsRequest is null");
      }
      DataAccessContext context;
      try
      {
        context = GetDataAccessContext(saveTransactionsRequest);
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
        return new SaveTransactionsResponse(string.Format("Context error: {0}", ex.Message));
      }
      try
      {
        using (var dal = new DataAccess(context))
        {
          // saveErrors gathers every problem reported back to the caller. sendAlert collects the
          // users to notify and is used only after all transactions are processed.
          var saveErrors = new Collection<SaveTransactionError>();
          var sendAlert = new EmailAlerts(context);
          // A null Transactions collection throws a NullReferenceException here. That falls
          // through to the general handler and yields "Unexpected Exception".
          foreach (var transaction in saveTransactionsRequest.Transactions)
          {
            using (var sqlCommand = dal.CreateSqlCommand(Approval.Sql.SaveTransaction))
            {
              // The same configured variance minimum is sent with every transaction, so the
              // statement can compare amounts against it.
              sqlCommand.AddDecimal("@AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum);
              sqlCommand.AddString("@ApproverUserID", 15, context.LoginUserId);
              sqlCommand.AddBoolean("@AttachmentsChanged", transaction.AttachmentsChanged);
              // Approval states and the note operation are sent as their underlying numeric values
              // cast to short.
              sqlCommand.AddShort("@BillingApprovalState", (short)transaction.BillingApprovalState);
              sqlCommand.AddString("@BillingDescriptionText", 500, transaction.BillingDescription);
              sqlCommand.AddDecimal("@BillingExtendedAmount", transaction.BillingExtendedAmount);
              sqlCommand.AddDecimal("@BillingQuantity", transaction.BillingQuantity);
              sqlCommand.AddDecimal("@BillingUnitAmount", transaction.BillingUnitAmount);
              sqlCommand.AddShort("@CostApprovalState", (short)transaction.CostApprovalState);
              sqlCommand.AddDecimal("@HoursPaid", transaction.HoursPaid);
              sqlCommand.AddShort("@NoteOperation", (short)transaction.NoteOperation);
              // Note text is added with size -1, while every other string here has a fixed length.
              sqlCommand.AddString("@NoteText", -1, transaction.NoteText);
              sqlCommand.AddString("@ReasonCodeID", 20, transaction.ReasonCodeId);
              sqlCommand.AddString("@ReasonNote", 265, transaction.ReasonNote);
              sqlCommand.AddDateTime("@TransactionDate", transaction.TransactionDate);
              sqlCommand.AddString("@TransactionDescription", 60, transaction.TransactionDescription);
              sqlCommand.AddInt("@TransactionNumber", transaction.TransactionNumber);
              // @UserID and @Status get no value. They are read back after execution, so the
              // statement must set them.
              sqlCommand.AddString("@UserID", 15);
              sqlCommand.AddString("@Status", 250);

              // Must run before the @Status and @UserID reads below, which depend on what the
              // statement set.
              sqlCommand.ExecuteNonQuery();

              // The null-conditional makes a null collection compare as false, so both a null and
              // an empty list skip attachment handling. DeleteAllAttachments is false, so only the
              // listed changes are applied.
              if (transaction.ChangedAttachments?.Count > 0)
              {
                var changeAttachmentsRequest = new ChangeAttachmentsRequest
                {
                  ChangedAttachments = transaction.ChangedAttachments,
                  Context = context,
                  DeleteAllAttachments = false,
                  TransactionNumber = transaction.TransactionNumber
                };
                // ChangeAttachments catches its own exceptions and reports them through Success.
                // Any failure, whether it came from an update or a delete, is recorded with the
                // same message and does not stop the loop.
                var changeAttachmentsResponse = ChangeAttachments(changeAttachmentsRequest);
                if (!changeAttachmentsResponse.Success)
                {
                  saveErrors.Add(new SaveTransactionError {ErrorMessage = "Error Deleting Attachment", TransactionNumber = transaction.TransactionNumber});
                }
              }

              // A non-blank @Status is the statement's error text for this transaction. The
              // transaction is then reported and no alert is queued for it.
              if (!string.IsNullOrWhiteSpace(sqlCommand.GetString("@Status")))
              {
                saveErrors.Add(new SaveTransactionError {ErrorMessage = sqlCommand.GetString("@Status"), TransactionNumber = transaction.TransactionNumber});
              }
              else
              {
                // An alert is queued when either the billing or the cost state is Rejected. The
                // recipient is the user id the statement returned in @UserID.
                if (transaction.BillingApprovalState == ApprovalState.Rejected || transaction.CostApprovalState == ApprovalState.Rejected)
                  sendAlert.Add(sqlCommand.GetString("@UserID"));
              }
            }
          }

          // Send is called once per request, even when no user was queued. A failure is reported
          // with TransactionNumber 0, so it is not tied to any single transaction.
          if (!sendAlert.Send())
          {
            saveErrors.Add(new SaveTransactionError {ErrorMessage = "Email Alert not sent. Check Alert Log", TransactionNumber = 0});
          }

          // The list is empty only when no statement set @Status, no attachment change failed and
          // the alerts were sent.
          return new SaveTransactionsResponse(saveErrors);
        }
      }
      catch (LoginFailedException)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
        return new SaveTransactionsResponse("Database connection failed");
      }
      catch (SqlException ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
        return new SaveTransactionsResponse(SqlErrors.GetMessage(ex.Number));
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
        return new SaveTransactionsResponse("Unexpected Exception");
      }
      finally
      {
        Log.Write(MethodBase.GetCurrentMethod(), "End");
      }
    }


    /// <summary>
    /// Applies attachment edits for one transaction and returns a Response whose failures carry a
    /// message. If TransactionNumber is 0, nothing runs and success is returned. If
    /// DeleteAllAttachments is set, it takes precedence and the ChangedAttachments list is ignored.
    /// </summary>
    internal Response ChangeAttachments(ChangeAttachmentsRequest changeAttachmentsRequest)
    {
      Log.Write(MethodBase.GetCurrentMethod(), "Start");
      if (changeAttachmentsRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("ChangeAttachmentsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new Response("ChangeAttachmentsRequest is null");
      }
      DataAccessContext context;
      try
      {
        // When called from Approval_SaveTransactions, the request carries the caller's context, so
        // this opens a second DataAccess instance for the same user.
        context = GetDataAccessContext(changeAttachmentsRequest);
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
        return new Response(string.Format("Context error: {0}", ex.Message));
      }
      try
      {
        if (changeAttachmentsRequest.TransactionNumber != 0)
        {
          // Short-circuiting means ChangedAttachments is never read when all are deleted. With
          // DeleteAllAttachments false, a null list throws and is reported as "Unexpected
          // Exception".
          if (changeAttachmentsRequest.DeleteAllAttachments || changeAttachmentsRequest.ChangedAttachments.Count > 0)
          {
            using (var dal = new DataAccess(context))
            {
              if (changeAttachmentsRequest.DeleteAllAttachments)
              {
                using (var sc = dal.CreateSqlCommand(Sql.DeleteAllAttachments))
                {
                  sc.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                  sc.ExecuteNonQuery();
                }
              }
              else
              {
                // Changes execute in list order, each with its own command. An unknown ChangeType
                // throws only after any earlier entries in the list have already been executed.
                foreach (var changedAttachment in changeAttachmentsRequest.ChangedAttachments)
                {
                  switch (changedAttachment.ChangeType)
                  {
                    case AttachmentChangeType.Update:
                      using (var sc = dal.CreateSqlCommand(Sql.UpdateAttachment))
                      {
                        sc.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                        sc.AddInt("@AttachmentNumber", changedAttachment.AttachmentNumber);
                        // Comment is limited to 60 characters and Name to 80, as declared by these
                        // parameters.
                        sc.AddString("@Comment", 60, changedAttachment.Comment);
                        sc.AddString("@Name", 80, changedAttachment.Name);
                        sc.ExecuteNonQuery();
                      }
                      break;
                    case AttachmentChangeType.Delete:
                      using (var sc = dal.CreateSqlCommand(Sql.DeleteAttachment))
                      {
                        sc.AddInt("@TransactionNumber", changeAttachmentsRequest.TransactionNumber);
                        sc.AddInt("@AttachmentNumber", changedAttachment.AttachmentNumber);
                        sc.ExecuteNonQuery();
                      }
                      break;
                    default:
                      // This exception is caught by the general handler below, so the caller only
                      // sees "Unexpected Exception".
                      throw new InvalidOperationException("ChangeType value is invalid");
                  }
                }
              }
            }
          }
        }

        return new Response();
      }
      catch (LoginFailedException)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
        return new Response("Database connection failed");
      }
      catch (SqlException ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
        return new Response(SqlErrors.GetMessage(ex.Number));
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
        return new Response("Unexpected Exception");
      }
      finally
      {
        Log.Write(MethodBase.GetCurrentMethod(), "End");
      }
    }

    /// <summary>
    /// The request arrives as an encrypted object. Encryption.Decrypt returning null is treated as
    /// the wrong type. "Start" is logged here, and "End" is logged by the typed overload's finally
    /// block.
    /// </summary>
    public Response ChangePassword(object changePasswordRequest)
    {
      Log.Write(MethodBase.GetCurrentMethod(), "Start");
      if (changePasswordRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("ChangePasswordRequest object is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new Response("ChangePasswordRequest object is null");
      }
      var request = Encryption.Decrypt<ChangePasswordRequest>(changePasswordRequest);
      if (request == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "ChangePasswordRequest object is invalid type");
        return new Response("ChangePasswordRequest object is invalid type");
      }
      // The argument's static type is ChangePasswordRequest, so this resolves to the internal
      // overload rather than recursing into this method.
      return ChangePassword(request);
    }

    /// <summary>
    /// The checks run in order: request present, context built, both passwords non-blank, current
    /// password valid, new password complex enough. Only when all pass is the stored password
    /// replaced.
    /// </summary>
    internal Response ChangePassword(ChangePasswordRequest changePasswordRequest)
    {
      if (changePasswordRequest == null)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("ChangePasswordRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
        return new Response("ChangePasswordRequest is null");
      }
      DataAccessContext context;
      try
      {
        context = GetDataAccessContext(changePasswordRequest);
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
        return new Response(string.Format("Context error: {0}", ex.Message));
      }
      // Checked after the context is built so the warning can include the login user id.
      if (string.IsNullOrWhiteSpace(changePasswordRequest.OldPassword) || string.IsNullOrWhiteSpace(changePasswordRequest.NewPassword))
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Current or New password missing", context.LoginUserId);
        return new Response("Current or New password missing");
      }
      try
      {
        // remove the cached session context object so changed password takes effect
        // and will attempt new logon
        System.Web.HttpContext.Current.Session.Remove("SessionContext");
        // The session entry is removed before the checks, so even a rejected attempt clears it.
        // The connection targets the configured system database instead of the context's default
        // one.
        using (var systemDal = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
        {
          // The old password is verified before complexity, so a wrong current password is
          // reported even when the new one would also fail.
          if (!systemDal.ValidatePassword(changePasswordRequest.OldPassword))
          {
            Log.Warn(MethodBase.GetCurrentMethod(), "Current password is incorrect", context.LoginUserId);
            return new Response("Current password is incorrect");
          }
          if (!systemDal.CheckPasswordComplexity(changePasswordRequest.NewPassword))
          {
            Log.Warn(MethodBase.GetCurrentMethod(), "Password is not complex enough", context.LoginUserId);
            return new Response("Password is not complex enough");
          }

          using (var sqlCommand = systemDal.CreateSqlCommand(Sql.ChangePassword))
          {
            sqlCommand.AddString("@UserID", 15, context.LoginUserId);
            // The stored value is the output of DataAccess.HashPassword, sent as a string of up to
            // 100 characters, never the plain new password.
            sqlCommand.AddString("@UserPassword", 100, DataAccess.HashPassword(changePasswordRequest.NewPassword));
            sqlCommand.ExecuteNonQuery();
            Log.Write(MethodBase.GetCurrentMethod(), "Password successfully changed");
            // Returning inside the using blocks still disposes the command and the DataAccess
            // instance, and the finally block still logs "End".
            return new Response();
          }
        }
      }
      catch (LoginFailedException)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
        return new Response("Database connection failed");
      }
      catch (SqlException ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
        return new Response(SqlErrors.GetMessage(ex.Number));
      }
      catch (Exception ex)
      {
        Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
        return new Response("Unexpected Exception");
      }
      finally
      {
        Log.Write(MethodBase.GetCurrentMethod(), "End");
      }
    }
  }
}
