/*
 * Connection-properties page of the SQL data source wizard that skips configuring a query.
 * Whenever the next page would be the query configuration page, Next is disabled and Finish is
 * enabled instead. For any other next page, Next keeps its usual behavior.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Pages;

namespace DevExpress.Xpf.Reports.UserDesigner.Pages {
	public class ConnectionPropertiesPageNoQuery : ConnectionPropertiesPage<IDataSourceModel> {
		public ConnectionPropertiesPageNoQuery(IConnectionPropertiesPageView view, IWizardRunnerContext context,
			IConnectionStorageService connectionStorageService, SqlWizardOptions options,
			SensitiveInfoSavingBehavior databaseCredentialsSavingBehavior, List<ProviderLookupItem> dataProviders) : 
			base(view, context,
				connectionStorageService, options,
				databaseCredentialsSavingBehavior, dataProviders) { }
		public override bool MoveNextEnabled
			=> GetNextPageType() != ConfigureQueryPageType;
		/// <summary>
		/// Unlike the connection-choice page, this adds no check of its own for a connection.
		/// Finish is enabled whenever the base allows it or the next page would be query
		/// configuration.
		/// </summary>
		public override bool FinishEnabled =>
			base.FinishEnabled || GetNextPageType() == ConfigureQueryPageType;
	}
}
