using System.Collections.Generic;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Reports.UserDesigner.Pages;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The data source wizard without its query pages: it finishes where the query page would come next.
    public class WizardPageFlowTests
    {
        class Storage : IConnectionStorageService
        {
            public bool CanSave;
            public bool CanSaveConnection => CanSave;
            public bool Contains(string name) => name == "GP_CONNECTION";
            public IEnumerable<SqlDataConnection> GetConnections() => new[] { new SqlDataConnection("GP_CONNECTION", new MsSqlConnectionParameters()) };
            public void SaveConnection(string name, IDataConnection connection, bool saveCredentials) { }
        }
        class ChooseView : IChooseConnectionPageView
        {
            public bool ShouldCreateNewConnection { get; set; }
            public string ExistingConnectionName { get; set; }
            public void Initialize(IEnumerable<SqlDataConnection> connections, bool allowNewConnection) { }
        }
        class PropertiesView : IConnectionPropertiesPageView
        {
            public string SelectedProviderKey => "MSSqlServer";
            public DataConnectionParametersBase GetConnectionParameters() => new MsSqlConnectionParameters();
        }

        [Fact]
        public void ChoosingAStoredConnectionFinishesAndANewOneMovesOn()
        {
            var view = new ChooseView { ExistingConnectionName = "GP_CONNECTION" };
            var page = new ChooseConnectionPageNoQuery(view, null, new Storage(), SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never);
            Assert.True(page.FinishEnabled);
            Assert.False(page.MoveNextEnabled);

            view.ShouldCreateNewConnection = true;
            Assert.False(page.FinishEnabled);
            Assert.True(page.MoveNextEnabled);

            // With new connections disabled (as 015 sets them), the stored connection stays the only way.
            var fixedPage = new ChooseConnectionPageNoQuery(view, null, new Storage(), SqlWizardOptions.DisableNewConnections, SensitiveInfoSavingBehavior.Never);
            Assert.True(fixedPage.FinishEnabled);

            view.ShouldCreateNewConnection = false;
            view.ExistingConnectionName = "other";
            Assert.False(page.FinishEnabled);
        }

        [Fact]
        public void NewConnectionFinishesUnlessTheStorageCanKeepIt()
        {
            var providers = new List<ProviderLookupItem>();
            var finishes = new ConnectionPropertiesPageNoQuery(new PropertiesView(), null, new Storage(), SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never, providers);
            Assert.True(finishes.FinishEnabled);
            Assert.False(finishes.MoveNextEnabled);

            var saves = new ConnectionPropertiesPageNoQuery(new PropertiesView(), null, new Storage { CanSave = true }, SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never, providers);
            Assert.False(saves.FinishEnabled);
            Assert.True(saves.MoveNextEnabled);
        }
    }
}
