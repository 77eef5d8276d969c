/*
 * Reads suite-level settings: two boolean switches come from user-defined properties looked up by
 * property name, and two async methods fetch a SQL startup script from the database for two
 * integration setups. Each script method opens its own DataAccess, runs one query, converts line
 * endings to carriage returns and cuts the text to 4000 characters. The methods share no state, so
 * they can be called in any order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General;
using IxsaRen.ProjectCost.WebSuite.Shared.Constants;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models.Projects;
using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Hosting;

using Program = IxsaRen.ProjectCost.WebSuite.Web.Models.Program;
using ProjectCategoryAND = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General.ProjectCategoryAND;
using ProjectCategoryOR = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General.ProjectCategoryOR;
using User = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General.User;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models
{
	public class SuiteInfoModel
	{
		/// <summary>
		/// True only when the named property is found and its value is true; a missing or
		/// unreadable property gives false rather than an exception.
		/// </summary>
		public bool Allow365StyleSalaryAdjustments
		{
			get
			{
				return TryGetUserDefinedProperty ( nameof(Allow365StyleSalaryAdjustments), out bool flag )
					&& flag;
			}
		}

		public bool Menu_CostCategoryValidation
		{
			get
			{
				return TryGetUserDefinedProperty ( nameof(Menu_CostCategoryValidation), out bool flag )
					&& flag;
			}
		}

		/// <summary>
		/// Runs the suite-info scalar query with the validation switch bound as a bit parameter;
		/// when the query returns no row the scalar is null and the method returns null instead of
		/// an empty string.
		/// </summary>
		public async System.Threading.Tasks.Task<string> GetAx2009SqlStartupScriptAsync ( DataAccessContext context, bool customerCostCategoryValidation = false )
		{
			using ( DataAccess dataAccess = await DataAccess.CreateAsync ( context ).ConfigureAwait ( false ) )
			{
				using ( SqlCommand command = dataAccess.CreateSqlCommand ( Sql.Ax2009SuiteInfoSqlStartupScriptSelect ) )
				{
					command.AddBoolean ( "@CustomerCostCategoryValidation", customerCostCategoryValidation);

					object result = await command.ExecuteScalarAsync ().ConfigureAwait ( false );
					if ( result == null )
						return null;
					// Line endings are replaced before truncating, so the 4000-character limit
					// counts the shorter CR-only text; a script with 10 CRLF pairs loses 10
					// characters before the cut is applied.
					return StringExtensions.Truncate ( Convert.ToString ( result ).ReplaceLineEndings ( LineEnding.Cr ), 4000 );
				}
			}
		}

		/// <summary>
		/// Passes the caller's request context and server path (each bound at up to 4000
		/// characters) and builds a model from the first row only; null means the query returned no
		/// row.
		/// </summary>
		public async System.Threading.Tasks.Task<OmniSuiteSqlStartupScriptModel> GetOmniSuiteSqlStartupScriptAsync ( DataAccessContext context )
		{
			using ( DataAccess dataAccess = await DataAccess.CreateAsync ( context ).ConfigureAwait ( false ) )
			{
				using ( SqlCommand command = dataAccess.CreateSqlCommand ( Sql.OmniSuiteSuiteInfoSqlStartupScriptSelect ) )
				{
					command.AddString ( "@RequestContext", 4000, context.RequestContext );
					command.AddString ( "@ServerPath", 4000, context.ServerPath );

					using ( SqlDataReader reader = await command.ExecuteReaderSequentialAsync ().ConfigureAwait ( false ) )
					{
						// Any rows after the first are never read.
						if ( !await reader.ReadAsync ().ConfigureAwait ( false ) )
							return null;

						// The reader is sequential, so columns must be read in ascending ordinal
						// order; if these two reads are reordered, they must still follow the
						// query's column order.
						return new OmniSuiteSqlStartupScriptModel
						{
							UsingOringalIntegration = reader.GetBoolean ( "UsingOriginalIntegration" ),
							ScriptText = reader.GetString ( "ScriptText" ).ReplaceLineEndings ( LineEnding.Cr ).Truncate ( 4000 ),
						};
					}
				}
			}
		}
	}
}
