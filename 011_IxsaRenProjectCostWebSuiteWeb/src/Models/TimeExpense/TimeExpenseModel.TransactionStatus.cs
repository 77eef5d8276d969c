/*
 * Looks up the status of one transaction, identified by date, employee, user and transaction
 * number, with a single query. It reads every returned row, so the last row's Status wins; when no
 * row comes back, Status keeps the response's default.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
	partial class TimeExpenseModel
	{
		private async Task<TransactionStatusResponse> GetTransactionStatusAsync ( DataAccessContext context, DateTime date, Int32 employeeId, Int32 userId, Int32 transactionNumber )
		{
			var results = new TransactionStatusResponse ();

			using ( var da = await DataAccess.CreateAsync ( context ) )
			using ( var command = da.CreateSqlCommand ( Sql.SelectTransactionStatus ) )
			{
				command.AddDateTime ( "@Date", date );
				command.AddInt ( "@EmployeeID", employeeId );
				command.AddInt ( "@UserID", userId );
				command.AddInt ( "@TransactionNumber", transactionNumber );

				using ( var reader = await command.ExecuteReaderAsync ().ConfigureAwait ( false ) )
				{
					// Each row overwrites Status, so when several rows match, only the final one
					// is kept.
					while ( await reader.ReadAsync () )
					{
						results.Status = reader.GetString ( "Status" );
					}
				}
			}

			return results;
		}
	}
}
