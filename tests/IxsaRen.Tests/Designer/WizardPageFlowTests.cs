/*
 * Drives the no-query data source wizard pages with small view and connection storage doubles and
 * reads FinishEnabled and MoveNextEnabled, then checks the report wizard's layout page and
 * template query page. Storage knows one connection, GP_CONNECTION, and CanSave decides whether a
 * new connection can be saved; ChooseView and PropertiesView stand in for the page views with
 * settable or fixed answers.
 */
using System.Collections.Generic;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Pages;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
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
            /// <summary>
            /// Only GP_CONNECTION counts as stored, which decides whether a chosen name can finish.
            /// </summary>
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
            // A stored connection chosen without asking for a new one finishes at once, since no
            // query page follows.
            var page = new ChooseConnectionPageNoQuery(view, null, new Storage(), SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never);
            Assert.True(page.FinishEnabled);
            Assert.False(page.MoveNextEnabled);

            // Asking for a new connection moves on to its properties page instead of finishing.
            view.ShouldCreateNewConnection = true;
            Assert.False(page.FinishEnabled);
            Assert.True(page.MoveNextEnabled);

            // With new connections disabled (as 015 sets them), the stored connection stays the only way.
            var fixedPage = new ChooseConnectionPageNoQuery(view, null, new Storage(), SqlWizardOptions.DisableNewConnections, SensitiveInfoSavingBehavior.Never);
            // The page finishes even though the view still asks for a new connection, because the
            // option rules new connections out.
            Assert.True(fixedPage.FinishEnabled);

            view.ShouldCreateNewConnection = false;
            // A name the storage does not contain can neither finish nor be used.
            view.ExistingConnectionName = "other";
            Assert.False(page.FinishEnabled);
        }

        [Fact]
        public void NewConnectionFinishesUnlessTheStorageCanKeepIt()
        {
            var providers = new List<ProviderLookupItem>();
            // When the storage cannot save connections there is nothing further to ask, so the
            // properties page finishes.
            var finishes = new ConnectionPropertiesPageNoQuery(new PropertiesView(), null, new Storage(), SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never, providers);
            Assert.True(finishes.FinishEnabled);
            Assert.False(finishes.MoveNextEnabled);

            // A storage that can save the connection adds a further page, so Next replaces Finish.
            var saves = new ConnectionPropertiesPageNoQuery(new PropertiesView(), null, new Storage { CanSave = true }, SqlWizardOptions.None, SensitiveInfoSavingBehavior.Never, providers);
            Assert.False(saves.FinishEnabled);
            Assert.True(saves.MoveNextEnabled);
        }
    
        [Fact]
        public void LayoutChoiceFollowsWhetherTheReportIsGrouped()
        {
            // The page is its own view; setting IsGroupedReport through that interface changes the
            // layouts it offers.
            var page = new ChooseReportLayoutPage();
            IChooseReportLayoutPageView view = page;
            view.IsGroupedReport = true;
            Assert.Contains(ReportLayout.Stepped, page.ReportLayouts);
            Assert.DoesNotContain(ReportLayout.Columnar, page.ReportLayouts);
            // Block is chosen while grouped, so switching to a flat report shows what becomes of a
            // layout no longer offered.
            page.ReportLayout = ReportLayout.Block;

            view.IsGroupedReport = false;
            Assert.Equal(ReportLayout.Columnar, page.ReportLayout);   // Block is no flat layout
            // Setting the same flag again must not reset a layout the flat list already has.
            page.ReportLayout = ReportLayout.Justified;
            view.IsGroupedReport = false;
            Assert.Equal(ReportLayout.Justified, page.ReportLayout);  // a layout still offered stays
        }

        [Fact]
        public void QueryPageMirrorsTheQueryListAndCascadesChecks()
        {
            // Only the options are given; every service argument is null.
            var page = new ConfigureReportTemplateQueryPage(SqlWizardOptions.None, null, null, null, null, null);
            IMultiQueryConfigurePageView view = page;
            var root = new MultiQueryItem { Id = 1, ParentId = -1, Name = "Queries" };
            var query = new MultiQueryItem { Id = 2, ParentId = 1, Name = "Orders" };
            var field = new MultiQueryItem { Id = 3, ParentId = 2, Name = "OrderID" };
            var list = new BindingList<MultiQueryItem> { root, query };
            // The page follows the bound list instead of copying it once: items added later show
            // up, and the newest one becomes selected.
            view.Items = list;
            Assert.Equal(new[] { root, query }, page.Items);

            list.Add(field);
            Assert.Equal(new[] { root, query, field }, page.Items);
            Assert.Same(field, page.SelectedItem);

            query.Selected = true;
            // Checking a query and reporting the change passes the check down to the field whose
            // ParentId points at it.
            page.OnNodeCheckedChanged(query);
            Assert.True(field.Selected);

            MultiQueryItem focused = null;
            // DeleteQuery raises the view's DeleteQuery event while the deleted item is focused,
            // then removes it from both the page's items and the bound list.
            view.DeleteQuery += (s, e) => focused = view.GetFocusedItem();
            page.DeleteQuery(field);
            Assert.Same(field, focused);
            Assert.Equal(new[] { root, query }, page.Items);
            Assert.Equal(new[] { root, query }, list);
        }
    }
}
