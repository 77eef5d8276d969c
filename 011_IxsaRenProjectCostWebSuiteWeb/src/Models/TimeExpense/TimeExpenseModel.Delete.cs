/*
 * Deletes one employee's time sheet and expense records for a single week by binding user,
 * employee and week date to one command. It then returns an empty response, so a caller learns of
 * a failure only through the exception raised by the command.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
	partial class TimeExpenseModel
	{
		public async Task<V2.TimeExpense.DeleteTimeSheetResponse> DeleteTimeSheetAsync ( DataAccessContext context, V2.TimeExpense.DeleteTimeSheetRequest request )
		{
			var response = new V2.TimeExpense.DeleteTimeSheetResponse ();

			using ( var da = await DataAccess.CreateAsync ( context, false ) )
			using ( var command = da.CreateSqlCommand ( Sql.DeleteTimesheetAndExpenseRecords ) )
			{
				command.AddInt ( "@UserID", request.UserId );
				command.AddInt ( "@EmployeeID", request.EmployeeId );
				command.AddDateTime ( "@WeekDate", request.Week );

				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );
			}

			return response;
		}
	}
}
