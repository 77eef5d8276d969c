/*
 * Front layer for time and expense operations that checks each incoming request before anything
 * reaches the database. A request that is null or has a non-positive user or employee id, or that
 * lacks a required part, gets a freshly constructed empty response and no database call. A valid
 * request creates a new TimeExpenseModel and delegates to it. Lookups map the model's rows into
 * contract types with an AutoMapper mapper built from the shared configuration on every call.
 * Saves, updates and deletes return the model's response object unchanged, except the time-sheet
 * save, which copies projects into a new response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General;
using System;
using System.Linq;
using System.Threading.Tasks;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using DataContracts_TimeExpense = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
	public class TimeExpenseControllerModel
	{
		/// <summary>
		/// Runs only when UserId is positive. Week dates are sorted by WeekDate before mapping, so
		/// the list comes back in date order whatever order the model returns.
		/// </summary>
		public async Task<DataContracts_TimeExpense.WorkingDaysResponse> GetWorkingDaysAsync ( DataAccessContext context, V1.TimeExpense.WeekDateRangeRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.WorkingDaysResponse ();

			if ( request != null && request.UserId > 0 )
			{
				var model = new TimeExpenseModel ();

				var weekDates = await model.GetPayPeriodWeekDatesFromDateRangeAsync ( context, request.UserId, request.EmployeeId, request.StartDay, request.EndDay );
				// When the model returns null, the null-conditional chain yields null and the `??`
				// keeps the response's constructor default for WorkingDays.
				results.WorkingDays = weekDates?
					.OrderBy ( w => w.WeekDate )
					.Select ( w => mapper.Map<DataContracts_TimeExpense.WorkingDay> ( w ) )
					.ToList () ?? results.WorkingDays;
			}

			return results;
		}

		/// <summary>
		/// Maps every returned transaction but keeps only the first; with no match the response
		/// keeps its default TimeTransaction.
		/// </summary>
		public async Task<DataContracts_TimeExpense.TimeTransactionDetailResponse> GetTimeTransactionDetailAsync ( DataAccessContext context, V1.TimeExpense.TimeTransactionDetailRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.TimeTransactionDetailResponse ();

			if ( request != null && request.UserId > 0 )
			{
				var model = new TimeExpenseModel ();

				var timeTransaction = await model.GetTimeTransactionAsync ( context, request.UserId, request.EmployeeId, request.ProjectId, request.TransactionNumber );
				results.TimeTransaction = timeTransaction?
					.Select ( w => mapper.Map<DataContracts_TimeExpense.TimeTransaction> ( w ) )
					.FirstOrDefault () ?? results.TimeTransaction;
			}

			return results;
		}

		/// <summary>
		/// Both UserId and EmployeeId must be positive. On success the empty response is replaced
		/// by the model's response object.
		/// </summary>
		public async Task<DataContracts_TimeExpense.DeleteTimeSheetResponse> DeleteTimeTransaction ( DataAccessContext context, V1.TimeExpense.DeleteTimeSheetRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.DeleteTimeSheetResponse ();

			if ( request != null && request.UserId > 0 && request.EmployeeId > 0 )
			{
				var model = new TimeExpenseModel ();
				results = await model.DeleteTimeSheetAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Only the null check guards this call, so zero or negative ids are passed through to the
		/// model.
		/// </summary>
		public async Task<DataContracts_TimeExpense.TimeSheetModelResponse> GetTimeSheetModelAsync ( DataAccessContext context, V1.TimeExpense.TimeSheetModelRequest request )
		{
			var results = new DataContracts_TimeExpense.TimeSheetModelResponse ();
			if ( request != null )
			{
				TimeExpenseModel model = new TimeExpenseModel ();
				results = await model.GetTimeSheetModelAsync ( context, request );
			}
			return results;
		}

		/// <summary>
		/// The ReferenceDate check rejects an unset date (DateTime.MinValue), along with
		/// non-positive user and employee ids.
		/// </summary>
		public async Task<DataContracts_TimeExpense.TimeTemplateResponse> GetTimeTemplateAsync ( DataAccessContext context, V1.TimeExpense.TimeTemplateRequest request )
		{
			var results = new DataContracts_TimeExpense.TimeTemplateResponse ();

			if ( request != null && request.UserId > 0 && request.EmployeeId > 0 && request.ReferenceDate > DateTime.MinValue )
			{
				var model = new TimeExpenseModel ();
				results = await model.GetTimeTemplateAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// A missing TimeSheetWeek is rejected here, before the model reads the week it needs.
		/// </summary>
		public async Task<DataContracts_TimeExpense.TimeSheetResponse> GetTimeSheetAsync ( DataAccessContext context, V1.TimeExpense.TimeSheetRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.TimeSheetResponse ();

			if ( request != null && request.UserId > 0 && request.EmployeeId > 0 && request.TimeSheetWeek != null )
			{
				var model = new TimeExpenseModel ();
				results = await model.GetTimeSheetAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Only the first mapped week is kept; if the model returns null, TimeSheetWeek keeps its
		/// default.
		/// </summary>
		public async Task<DataContracts_TimeExpense.TimeSheetWeekResponse> GetTimeSheetWeekAsync ( DataAccessContext context, V1.TimeExpense.TimeSheetWeekRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.TimeSheetWeekResponse ();

			if ( request != null && request.UserId > 0 && request.EmployeeId > 0 )
			{
				var model = new TimeExpenseModel ();
				var timeSheetWeek = await model.GetTimeSheetWeekAsync ( context, request.UserId, request.EmployeeId, request.Date );

				results.TimeSheetWeek = timeSheetWeek?
					.Select ( w => mapper.Map<DataContracts_TimeExpense.TimeSheetWeek> ( w ) )
					.FirstOrDefault () ?? results.TimeSheetWeek;
			}

			return results;
		}

		/// <summary>
		/// Requires at least one project row. `?.Count &gt; 0` is false when the list is null,
		/// because a null count compared with 0 gives false. The model is always called with
		/// payPeriod set to false.
		/// </summary>
		public async Task<DataContracts_TimeExpense.SaveTimeSheetResponse> SaveTimeExpenseSheetAsync ( DataAccessContext context, V1.TimeExpense.SaveTimeSheetRequest saveTimeSheetRequest )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			SaveTimeSheetResponse saveTimeSheetResponse = null;

			if ( saveTimeSheetRequest != null
				&& saveTimeSheetRequest.UserId > 0
				&& saveTimeSheetRequest.EmployeeId > 0
				&& saveTimeSheetRequest.SaveTimeSheetProjects?.Count > 0
			)
			{
				TimeExpenseModel model = new TimeExpenseModel ();
				saveTimeSheetResponse = await model.SaveTimeSheetAsync ( context, saveTimeSheetRequest , false);
			}

			// The returned response is always a new object. Projects are copied into it only when
			// the model's response lists at least one project, so a skipped or empty save gives an
			// empty response.
			var results = new DataContracts_TimeExpense.SaveTimeSheetResponse ();

			if ( saveTimeSheetResponse != null )
			{
				if ( saveTimeSheetResponse.SaveTimeSheetProjects?.Count > 0 )
					results.SaveTimeSheetProjects = saveTimeSheetResponse.SaveTimeSheetProjects
						.Select ( w => mapper.Map<DataContracts_TimeExpense.SaveTimeSheetProject> ( w ) )
						.ToList ();
			}

			return results;
		}

		/// <summary>
		/// Requires a Transaction. The model throws when the database reports an error or returns
		/// no valid number, and that exception propagates to the caller.
		/// </summary>
		public async Task<DataContracts_TimeExpense.SaveTimeTransactionResponse> SaveTimeTransactionAsync ( DataAccessContext context, V1.TimeExpense.SaveTimeTransactionRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.SaveTimeTransactionResponse ();

			if ( request != null && request.Transaction != null  )
			{
				TimeExpenseModel model = new TimeExpenseModel ();

				results = await model.SaveTimeTransactionAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Requires a Transaction; the ids are not checked here.
		/// </summary>
		public async Task<DataContracts_TimeExpense.UpdateTimeTransactionResponse> UpdateTimeTransactionAsync ( DataAccessContext context, V1.TimeExpense.UpdateTimeTransactionRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.UpdateTimeTransactionResponse ();

			if ( request != null && request.Transaction != null )
			{
				var model = new TimeExpenseModel ();
				results = await model.UpdateTimeTransactionAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Requires a Transaction. Failures from the model surface as exceptions, not as fields on
		/// the response.
		/// </summary>
		public async Task<DataContracts_TimeExpense.SaveExpenseTransactionResponse> SaveExpenseTransactionAsync ( DataAccessContext context, V1.TimeExpense.SaveExpenseTransactionRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.SaveExpenseTransactionResponse ();

			if ( request != null && request.Transaction != null )
			{
				var model = new TimeExpenseModel ();

				results = await model.SaveExpenseTransactionAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Requires a Transaction; the update exceptions from the model propagate unchanged.
		/// </summary>
		public async Task<DataContracts_TimeExpense.UpdateExpenseTransactionResponse> UpdateExpenseTransactionAsync ( DataAccessContext context, V1.TimeExpense.UpdateExpenseTransactionRequest request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.UpdateExpenseTransactionResponse ();

			if ( request != null && request.Transaction != null )
			{
				var model = new TimeExpenseModel ();
				results = await model.UpdateExpenseTransactionAsync ( context, request );
			}

			return results;
		}

		/// <summary>
		/// Requires a non-null question list. An empty list still reaches the model and the
		/// database.
		/// </summary>
		public async Task<DataContracts_TimeExpense.ProjectQuestionResponse> SaveProjectQuestion ( DataAccessContext context, V1.TimeExpense.TimeAndExpenseProjectQuestions request )
		{
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();
			var results = new DataContracts_TimeExpense.ProjectQuestionResponse ();

			if ( request != null && request.ProjectQuestions != null )
			{
				var model = new TimeExpenseModel ();
				results = await model.SaveProjectQuestion ( context, request );
			}

			return results;
		}
	}
}
