/*
 * Holds one system database's name, site name, major version, login flag and company databases,
 * all fixed at construction, and formats them for display in lists.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class SystemDatabase
    {
        public SystemDatabase(string databaseName, string siteName, int versionMajor, bool loginAssigned, CompanyDatabases companyDatabases)
        {
            CompanyDatabases = companyDatabases;
            DatabaseName = databaseName;
            LoginAssigned = loginAssigned;
            SiteName = siteName;
            VersionMajor = versionMajor;
        }

        public CompanyDatabases CompanyDatabases { get; private set; }

        public string DatabaseName { get; private set; }

        public bool LoginAssigned { get; private set; }

        public string SiteName { get; private set; }

        public int VersionMajor { get; private set; }

        /// <summary>
        /// Forwards the reset to the company databases through the ForEach extension.
        /// </summary>
        public void ResetChanges()
        {
            CompanyDatabases.ForEach(c => c.ResetChanges());
        }

        public override string ToString()
        {
            // With a site name, for example Main and SYS1, the text is "Main (SYS1)  *" when a
            // login is assigned and "Main (SYS1) " otherwise; a blank site name shows the database
            // name alone.
            if (!string.IsNullOrWhiteSpace(SiteName))
            {
                var like = LoginAssigned ? " *" : string.Empty;
                return $"{SiteName} ({DatabaseName}) {like}";
            }
            return DatabaseName;
        }
    }
}
