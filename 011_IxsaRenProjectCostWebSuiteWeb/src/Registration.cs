/*
 * Decides whether the product is licensed for a company by combining three database reads made in
 * the constructor. These are the Dynamics site name and major version, the installed product
 * version with its verified registration XML, and the company's test flag, server date and
 * transaction count. RegistrationValid requires the registration to match all of these and not be
 * expired. IsRegistered and EnterpriseSuiteModuleRegistered also accept a test company with fewer
 * than 5000 transactions. The values are read once, so a changed registration needs a new
 * instance.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Data.SqlClient;
    using IxsaRen.Common.Registration;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.Common.Registration.Version3;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    internal class Registration
    {
        internal const string ModuleEnterpriseSuite = "Enterprise Suite";
        internal const string ProductName = "Project Cost";

        private IxsaRen.Common.Registration.Version3.RegistrationNode productRegistration;
        private string dynamicsSiteName;
        private int dynamicsVersionMajor;
        private bool isTestCompany;
        private DateTime serverDate;
        private int transactionCount;
        private int productVersionMajor;
        private int productVersionMinor;

        /// <summary>
        /// Uses the context's own database as the company database.
        /// </summary>
        public Registration(DataAccessContext context)
            : this(context, context.Database)
        {
        }

        public Registration(DataAccessContext context, string database)
        {
            GetDynamicsRegistration(context);
            GetProductRegistration(context);
            GetCommonRegistrationInfo(context, database);
        }

        /// <summary>
        /// The Web API's form: the company's registration, read over the service's own
        /// connection (no user is needed to read it).
        /// </summary>
        internal static System.Threading.Tasks.Task<Registration> CreateAsync(string companyId)
        {
            // A null context is passed and the company ID serves as the database name; a blank ID
            // skips the company read and leaves default values.
            return System.Threading.Tasks.Task.Run(() => new Registration(null, companyId));
        }

        /// <summary>The installed product's major.minor version.</summary>
        internal Version Version => new Version(productVersionMajor, productVersionMinor);

        internal bool EnterpriseSuiteModuleRegistered
        {
            get
            {
                if (!RegistrationValid)
                {
                    // Without a valid registration, the module counts as present only for a test
                    // company still in its grace period.
                    return IsInGracePeriod;
                }

                return productRegistration.RegisteredModules.Contains(ModuleEnterpriseSuite);
            }
        }

        internal DateTime? ExpirationDate
        {
            get
            {
                if (!RegistrationValid)
                {
                    // An invalid registration reports no expiration rather than the stored one.
                    return null;
                }

                return productRegistration.ExpirationDate;
            }
        }

        internal bool IsRegistered
        {
            get { return RegistrationValid || IsInGracePeriod; }
        }

        private bool IsInGracePeriod
        {
            get
            {
                if (!isTestCompany)
                {
                    return false;
                }

                // E.g. a test company with 4999 transactions is in grace; at 5000 it is not.
                return transactionCount < 5000;
            }
        }

        private bool RegistrationValid
        {
            get
            {
                // Every check must pass: the registered major version must equal both the
                // installed product's and the Dynamics major version, and the site name must match
                // the Dynamics site.
                if (productRegistration != null && 
                    productRegistration.ProductName == ProductName &&
                    productRegistration.VersionMajor == productVersionMajor &&
                    productRegistration.VersionMinor == productVersionMinor &&
                    productRegistration.VersionMajor == dynamicsVersionMajor &&
                    productRegistration.SiteName == dynamicsSiteName)
                {
                    if (productRegistration.ExpirationDate.HasValue)
                    {
                        // Expiry is compared strictly against the database server's date, so an
                        // expiration equal to serverDate is already invalid.
                        return productRegistration.ExpirationDate.Value > serverDate;
                    }

                    // No expiration date means the registration never expires.
                    return true;
                }

                return false;
            }
        }
        
        private void GetCommonRegistrationInfo(DataAccessContext context, string database)
        {
            if (!string.IsNullOrWhiteSpace(database))
            {
                // Connects to the system database first, then switches the same connection to the
                // company database.
                using (var dataAccess = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
                {
                    /* only change database when we are not on the company list screen */
                    dataAccess.Connection.ChangeDatabase(database);

                    using (var command = dataAccess.CreateSqlCommand(Sql.GetCommonRegistrationInfo))
                    {
                        command.AddBoolean("@IsTestCompany");
                        command.AddDateTime("@ServerDate");
                        command.AddInt("@TransactionCount");

                        // The three values are read back from the command's parameters after
                        // execution; missing ones default to today, not a test company, and zero
                        // transactions.
                        command.ExecuteNonQuery();

                        serverDate = command.GetDateTime("@ServerDate") ?? DateTime.Today.ToUnspecifiedKind();
                        isTestCompany = command.GetBoolean("@IsTestCompany") == true;
                        transactionCount = command.GetInt("@TransactionCount") ?? 0;
                    }
                }
            }
            else
            {
                // Without a company database these defaults make IsInGracePeriod false, so only a
                // valid registration counts.
                isTestCompany = false;
                serverDate = DateTime.Today.ToUnspecifiedKind();
                transactionCount = 0;
            }
        }

        private void GetDynamicsRegistration(DataAccessContext context)
        {
            using (var dataAccess = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetDynamicsRegistration))
            using (var reader = command.ExecuteReader())
            {
                // Only the first row is used; with no row the site name stays null and the major
                // version stays 0.
                if (reader.Read())
                {
                    dynamicsSiteName = reader.GetString("SiteName");
                    dynamicsVersionMajor = reader.GetShort("VersionMajor");
                }
            }
        }

        private void GetProductRegistration(DataAccessContext context)
        {
            using (var dataAccess = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetOlympicRegistration))
            {
                command.AddInt("@DictionaryID", 232);

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // These installed version numbers are kept even when the registration XML
                        // is rejected, so Version still reports them.
                        productVersionMajor = reader.GetShort("VersionMajor");
                        productVersionMinor = reader.GetShort("VersionMinor");

                        // The XML is checked before use; if it fails the check or is not a
                        // RegistrationNode, productRegistration stays null and RegistrationValid
                        // is false.
                        var verifyRegistration = new VerifyRegistration(reader.GetString("RegistrationXml"), typeof(RegistrationNode));
                        if (verifyRegistration.IsValid)
                        {
                            productRegistration = verifyRegistration.RegistrationObject as RegistrationNode;
                        }
                    }
                }
            }
        }
    }
}
