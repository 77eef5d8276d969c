/*
 * Connection-choice page of the SQL data source wizard that never moves on to configuring a query.
 * When the next page would be the query configuration page, Next is disabled and Finish is offered
 * instead.
 */
using System.Windows;
using DevExpress.DataAccess.Sql.DataApi;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Pages;

namespace DevExpress.Xpf.Reports.UserDesigner.Pages {
	public class ChooseConnectionPageNoQuery : ChooseConnectionPage<IDataSourceModel> {
		public ChooseConnectionPageNoQuery(IChooseConnectionPageView view, IWizardRunnerContext context,
			IConnectionStorageService connectionStorageService, SqlWizardOptions options,
			SensitiveInfoSavingBehavior databaseCredentialsSavingBehavior) : base(view, context,
			connectionStorageService, options, databaseCredentialsSavingBehavior) { }
		public override bool MoveNextEnabled
			=> GetNextPageType() != ConfigureQueryPageType;
		/// <summary>
		/// Finish always needs a chosen connection. With one, it follows the base rule, or ends the
		/// wizard where the base page would have moved to query configuration.
		/// </summary>
		public override bool FinishEnabled
			=> DataConnection != null
				&& (base.FinishEnabled || GetNextPageType() == ConfigureQueryPageType);
	}
}
