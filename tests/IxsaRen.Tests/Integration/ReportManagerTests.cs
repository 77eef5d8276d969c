/*
 * Exercises the report repository, ReportService and ReportStorage against a FakeSqlServer that
 * answers the reports table, the reports-login settings and stored layouts. One layout, saved from
 * a report whose SQL data source uses a Design connection, serves as the stored zPicture column
 * and as the imported content. The tests check that an import writes a company-owned row under the
 * current user in the company database. They also check that every way of loading a layout (from
 * the table, with subreports, or from an exported .repx file) rebinds SQL data sources to
 * GP_CONNECTION on the reports login.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using IxsaRen.ReportIntegration.DxReporting.Models;
using IxsaRen.ReportIntegration.DxReporting.Services;
using ReportManager.Providers;
using Xunit;
using ReportSql = IxsaRen.ReportIntegration.DxReporting.ReportSql;

namespace IxsaRen.Tests.Integration
{
    [Collection("Dex")]
    public class ReportManagerTests
    {
        /// <summary>
        /// Built once and shared by every test, both as the stored layout and as imported content.
        /// </summary>
        private static readonly byte[] Layout = SavedLayout();

        /// <summary>
        /// A layout as the designer saves it, with its SQL data source.
        /// </summary>
        private static byte[] SavedLayout()
        {
            // The Design connection name is what every loader is expected to replace with
            // GP_CONNECTION.
            var report = new XtraReport { Name = "Hours", DataSource = new SqlDataSource { Name = "Hours", ConnectionName = "Design" } };
            using (var stream = new MemoryStream())
            {
                report.SaveLayout(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The company's reports table and the reports login kept by the Reports Setup window.
        /// </summary>
        private static FakeSqlResult Answer(FakeSqlCall call)
        {
            if (call.Sql.Contains("from de00490"))
            {
                // Both settings reads go through the same query; @UserDefaultType picks the login
                // name, and any other type gets another value.
                var value = (string)call["@UserDefaultType"] == "Reports.LoginName" ? "ReportIntegrationReports_DYNAMICS" : "login-secret";
                return FakeSqlResult.Table(new[] { "UserDefaultValue" }, new object[] { value });
            }
            if (call.Sql == ReportSql.SelectAll)
            {
                // One row whose name carries trailing spaces; the test expects GetReportList to
                // report it trimmed as "Hours".
                return FakeSqlResult.Table(new[] { "zGuid", "zReportName", "zReportDescription", "zReportTypeDDL", "zReportOwnerDDL", "zWebEnabled", "zOrigGuid", "zCreatedDate", "zDateModified", "zPicture", "zUserLastModified" },
                    new object[] { "11111111-1111-1111-1111-111111111111", "Hours  ", "Hours by project", (short)1, (short)1, (short)1, "11111111-1111-1111-1111-111111111111", new DateTime(2019, 1, 2), new DateTime(2019, 1, 3), Layout, "sa" });
            }
            // Import reports one affected row; a layout lookup returns the layout only for the
            // known GUID and null for any other.
            if (call.Sql == ReportSql.ImportReport || call.Sql.StartsWith("SELECT zPicture"))
            {
                return call.Sql == ReportSql.ImportReport ? new FakeSqlResult { RowsAffected = 1 }
                    : "11111111-1111-1111-1111-111111111111".Equals(call["@Guid"]) ? FakeSqlResult.Table(new[] { "zPicture" }, new object[] { Layout }) : null;
            }
            return null;
        }

        [Fact]
        public void ImportedReportIsStoredAsACompanyReportAndListed()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                var repository = new ReportRepository();
                // Lists the one stored row first, so the later count of two can only come from the
                // import.
                Assert.Equal("Hours", repository.GetReportList().Single().ReportName);

                // Owner is ProjectCost here, yet the insert is expected to carry Company.
                var report = new Report("22222222-2222-2222-2222-222222222222") { ReportName = "Hours copy", ReportDescription = "Changed", ReportType = ReportType.Modified, Owner = ReportOwner.ProjectCost, OrigId = "11111111-1111-1111-1111-111111111111", ReportContent = Layout };

                Assert.Same(report, repository.ImportReport(report));

                var insert = server.Calls.Single(c => c.Sql == ReportSql.ImportReport);
                // TrimEnd allows for fixed-width padding of string parameters; @UserLastModified
                // is the user name Host.Initialize passes last.
                Assert.Equal("Hours copy", ((string)insert["@ReportName"]).TrimEnd());
                Assert.Equal((short)ReportOwner.Company, insert["@ReportOwner"]);
                Assert.Equal((short)ReportType.Modified, insert["@ReportType"]);
                Assert.Equal("PAT", ((string)insert["@UserLastModified"]).TrimEnd());
                Assert.Equal(Layout, (byte[])insert["@ReportDefenition"]);
                // TWO is the company database Host.Initialize passes first.
                Assert.Equal("TWO", insert.Database);
                // The table still answers one row, so the second entry is the imported report
                // added to the repository's own list.
                Assert.Equal(2, repository.GetReportList().Count);
            }
        }

        [Fact]
        public void ReportImportedIntoAnEmptyReportsTableIsListed()
        {
            // The company has no reports yet: the table answers no rows.
            using (var server = new FakeSqlServer(call => call.Sql == ReportSql.SelectAll ? FakeSqlResult.Table(new[] { "zGuid" }) : Answer(call)))
            {
                Host.Initialize(server);
                var repository = new ReportRepository();
                var report = new Report("22222222-2222-2222-2222-222222222222") { ReportName = "Hours", ReportDescription = "Hours by project", ReportContent = Layout };

                Assert.Same(report, repository.ImportReport(report));

                // The table still answers no rows, so the single listed report is the very object
                // that was imported.
                Assert.Same(report, repository.GetReportList().Single());
            }
        }

        [Fact]
        public void StoredReportOpensWithEveryDataSourceOnTheReportsLogin()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);

                // Loads the layout by GUID and rebinds its data source: the login name comes from
                // the settings query, the server from FakeSqlServer.DataSource and the database
                // from the company.
                var report = ReportService.GetDbReportById("11111111-1111-1111-1111-111111111111");

                var dataSource = (SqlDataSource)report.DataSource;
                Assert.Equal("GP_CONNECTION", dataSource.ConnectionName);
                var connection = (MsSqlConnectionParameters)dataSource.ConnectionParameters;
                Assert.Equal(server.DataSource, connection.ServerName);
                Assert.Equal("TWO", connection.DatabaseName);
                Assert.Equal("ReportIntegrationReports_DYNAMICS", connection.UserName);
                Assert.Equal(MsSqlAuthorizationType.SqlServer, connection.AuthorizationType);
                // An unknown GUID gets no layout row and therefore a null report.
                Assert.Null(ReportService.GetDbReportById("33333333-3333-3333-3333-333333333333"));

                // A subreport's own SQL data source is moved to the same login.
                var main = new XtraReport { DataSource = new SqlDataSource() };
                var detail = new XtraReport { DataSource = new SqlDataSource { ConnectionName = "Design" } };
                main.Controls.Add(new XRSubreport { ReportSource = detail });
                // ConfigureReport reaches into the subreport's report source, so the detail's
                // Design connection is replaced too.
                ReportService.ConfigureReport(ref main);
                Assert.Equal("GP_CONNECTION", ((SqlDataSource)detail.DataSource).ConnectionName);
                Assert.Equal("TWO", ((MsSqlConnectionParameters)((SqlDataSource)detail.DataSource).ConnectionParameters).DatabaseName);
            }
        }

        [Fact]
        public void StoredReportWithALinkedSubreportOpensOnTheReportsLogin()
        {
            // A subreport that links its layout by URL has no report source when the report is read.
            var main = new XtraReport { Name = "Hours", DataSource = new SqlDataSource { Name = "Hours", ConnectionName = "Design" } };
            main.Controls.Add(new XRSubreport { ReportSourceUrl = "Detail.repx" });
            var layout = new MemoryStream();
            main.SaveLayout(layout);
            // Every layout lookup answers with this layout whatever the GUID, so GUID 4444 loads
            // here.
            using (var server = new FakeSqlServer(call => call.Sql.StartsWith("SELECT zPicture") ? FakeSqlResult.Table(new[] { "zPicture" }, new object[] { layout.ToArray() }) : Answer(call)))
            {
                Host.Initialize(server);

                var report = ReportService.GetDbReportById("44444444-4444-4444-4444-444444444444");

                var dataSource = (SqlDataSource)report.DataSource;
                Assert.Equal("GP_CONNECTION", dataSource.ConnectionName);
                // Even though the subreport has no source to walk, the main data source is still
                // rebound.
                Assert.Equal("ReportIntegrationReports_DYNAMICS", ((MsSqlConnectionParameters)dataSource.ConnectionParameters).UserName);
            }
        }

        [Fact]
        public void ExportedLayoutFileLoadsIntoTheDesignerOnTheReportsLogin()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                // A unique temporary file, deleted in finally even when an assertion fails.
                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".repx");
                try
                {
                    // Export, as the report manager does it.
                    XtraReport.FromStream(new MemoryStream(Layout), true).SaveLayoutToXml(file);

                    // Load reads the .repx file from disk and rebinds it to GP_CONNECTION in the
                    // company database.
                    var report = new ReportStorage().Load(file, null);

                    Assert.Equal("Hours", report.Name);
                    var dataSource = (SqlDataSource)report.DataSource;
                    Assert.Equal("GP_CONNECTION", dataSource.ConnectionName);
                    Assert.Equal("TWO", ((MsSqlConnectionParameters)dataSource.ConnectionParameters).DatabaseName);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void LayoutFileWithALinkedSubreportOrNoDataSourceLoadsIntoTheDesigner()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".repx");
                try
                {
                    var main = new XtraReport { Name = "Hours", DataSource = new SqlDataSource { Name = "Hours", ConnectionName = "Design" } };
                    main.Controls.Add(new XRSubreport { ReportSourceUrl = "Detail.repx" });
                    // Written straight to XML, without going through the saved byte layout.
                    main.SaveLayoutToXml(file);

                    var report = new ReportStorage().Load(file, null);

                    Assert.Equal("GP_CONNECTION", ((SqlDataSource)report.DataSource).ConnectionName);

                    // A layout without a data source (such as a subreport bound to its parent's data) still opens.
                    new XtraReport { Name = "Detail" }.SaveLayoutToXml(file);
                    // The same file is overwritten with a layout that has no data source, and Load
                    // still returns it.
                    Assert.Equal("Detail", new ReportStorage().Load(file, null).Name);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
