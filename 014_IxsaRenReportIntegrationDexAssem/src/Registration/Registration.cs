/*
 * Loads the product's license state for the current site from the system database and caches it in
 * instance fields that the public properties read through GetRegistration. The first read after
 * the product is fully set up runs Refresh, which gets the Dynamics site name and major version,
 * then the verified registration XML with its module list, then the per-company user count, test
 * flag and server date. IsRegistered compares the stored registration with the running product and
 * Dynamics install. A process-wide telemetry state decides once whether to post a usage report
 * when renewal or expiry is near.
 */
using IxsaRen.Common.Registration;
using IxsaRen.Common.Registration.Version3;
using IxsaRen.RegistrationService.DataContracts;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using IxsaRen.ReportIntegration.DexAssembly.Utility;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IxsaRen.ReportIntegration.DexAssembly.Registration
{
   public class Registration
   {
      /// <summary>
      /// User default key holding the digest of the last registration whose telemetry post was
      /// answered with 204, so that registration is not reported again.
      /// </summary>
      private const string TelemetryUserDefaultName = "RegistrationDigest";

      /// <summary>
      /// Inclusive day window, measured from the server date, in which a coming renewal or
      /// expiration date triggers telemetry. For example, 30 days out is inside, while 0 or 76 days
      /// is not.
      /// </summary>
      private const int TelemetryLowerBound = 1;

      private const int TelemetryUpperBound = 75;

      /// <summary>
      /// Static, so it is shared by all instances. It stays NotSet until SetTelemetryOption picks
      /// Yes or No, and becomes Done after a telemetry post is answered with 204 No Content.
      /// </summary>
      private static ProcessTelemetryOption processTelemetry;

      /// <summary>
      /// Refilled from the registration's module list on each Refresh and cleared first, so it is
      /// empty when no usable registration row is found. RegisteredModules hands out this same
      /// instance.
      /// </summary>
      private readonly Collection<string> registeredModules;

      /// <summary>
      /// Null whenever no valid version 4.3 registration was read; GetRegistration treats null as
      /// not loaded.
      /// </summary>
      private IxsaRen.Common.Registration.Version3.RegistrationNode olympicRegistration;

      private string olympicRegistrationXml = string.Empty;

      private bool registrationRetrieved;

      /// <summary>
      /// Company database name whose common info was last loaded; GetCommonRegistrationInfo skips
      /// its query while the current company still matches.
      /// </summary>
      private string lastCompany = string.Empty;

      private bool isTestCompany;

      private int userCount;

      private string registrationDigest;

      /// <summary>
      /// Today's local date until the system database returns its own date. Expiry and the
      /// telemetry window are measured against it.
      /// </summary>
      private DateTime serverDate = DateTime.Today;

      public string DynamicsSiteName { get; private set; } = string.Empty;

      public Registration()
      {
         this.registeredModules = new Collection<string>();
      }

      public int DynamicsVersionMajor { get; private set; }

      /// <summary>
      /// Null both when nothing is loaded and when the registration carries no expiration date.
      /// </summary>
      public DateTime? ExpirationDate
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.ExpirationDate : null;
         }
      }

      /// <summary>
      /// A missing expiration date never expires. A date equal to the server date is not yet
      /// expired, because the test is strictly less than.
      /// </summary>
      public bool IsExpired
      {
         get
         {
            bool isExpired = false;

            if (this.GetRegistration())
            {
               DateTime? expirationDate = this.ExpirationDate;

               if (expirationDate != null)
               {
                  expirationDate = this.ExpirationDate;

                  DateTime today = this.serverDate;

                  isExpired = expirationDate != null && expirationDate.GetValueOrDefault() < today;
               }
            }

            return isExpired;
         }
      }

      /// <summary>
      /// Unlike the other properties, this does not call GetRegistration, so it returns null until
      /// some other member has loaded the registration.
      /// </summary>
      public string LicenseAgreementRtf
      {
         get
         {
            return GetLicenseAgreementRtf(olympicRegistration);
         }
      }

      public string ProductName
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.ProductName : string.Empty;
         }
      }

      /// <summary>
      /// Reading this triggers loading, but the collection is returned even when loading fails. It
      /// is then empty or still holds the modules from the last read.
      /// </summary>
      public Collection<string> RegisteredModules
      {
         get
         {
            this.GetRegistration();

            return this.registeredModules;
         }
      }

      public string RegistrationDigest
      {
         get
         {
            return this.GetRegistration() ? this.registrationDigest : string.Empty;
         }
      }

      /// <summary>
      /// Fixed to the only registration version that GetOlympicRegistration accepts.
      /// </summary>
      public string RegistrationType
      {
         get
         {
            return "4.3";
         }
      }

      public string RegistrationXml
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistrationXml : string.Empty;
         }
      }

      public DateTime? RenewalDate
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.RenewalDate : null;
         }
      }

      public string SiteName
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.SiteName : string.Empty;
         }
      }

      public int UserCount
      {
         get
         {
            return this.GetRegistration() ? this.userCount : 0;
         }
      }

      public int VersionMajor
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.VersionMajor : 0;
         }
      }

      public int VersionMinor
      {
         get
         {
            return this.GetRegistration() ? this.olympicRegistration.VersionMinor : 0;
         }
      }

      /// <summary>
      /// Static check of any registration XML, independent of the instance's stored state. Every
      /// out value is set on both paths. On failure they are blanked and only failureReason carries
      /// information, passed through Truncate with 250. registrationType reports the version the
      /// verifier found, which may differ from 4.3.
      /// </summary>
      public static bool VerifyRegistrationXml(string registrationXml, out string normalizedRegistrationXml, out string productName, out string siteName, out int versionMajor, out int versionMinor, out DateTime? renewalDate, out DateTime? expirationDate, out string registrationType, out string licenseAgreementRtf, out string failureReason)
      {
         VerifyRegistration verifyRegistration = new VerifyRegistration(registrationXml, typeof(RegistrationNode));

         if (verifyRegistration.IsValid)
         {
            normalizedRegistrationXml = verifyRegistration.RegistrationXml;
            productName = ((RegistrationNode)verifyRegistration.RegistrationObject).ProductName;
            siteName = ((RegistrationNode)verifyRegistration.RegistrationObject).SiteName;
            versionMajor = ((RegistrationNode)verifyRegistration.RegistrationObject).VersionMajor;
            versionMinor = ((RegistrationNode)verifyRegistration.RegistrationObject).VersionMinor;
            renewalDate = ((RegistrationNode)verifyRegistration.RegistrationObject).RenewalDate;
            expirationDate = ((RegistrationNode)verifyRegistration.RegistrationObject).ExpirationDate;
            licenseAgreementRtf = GetLicenseAgreementRtf((RegistrationNode)verifyRegistration.RegistrationObject);
            registrationType = verifyRegistration.RegistrationVersion;
            failureReason = string.Empty;
         }
         else
         {
            normalizedRegistrationXml = string.Empty;
            productName = string.Empty;
            siteName = string.Empty;
            versionMajor = 0;
            versionMinor = 0;
            renewalDate = null;
            expirationDate = null;
            registrationType = string.Empty;
            licenseAgreementRtf = null;
            failureReason = verifyRegistration.FailureReason.Truncate(250);
         }

         return verifyRegistration.IsValid;
      }

      /// <summary>
      /// Requires IsRegistered first. In non-strict mode a test company then counts as having every
      /// module; otherwise the name must appear in the list under the collection's default,
      /// case-sensitive string equality.
      /// </summary>
      public bool IsModuleRegistered(string moduleName, bool strict)
      {
         if (!this.IsRegistered(strict))
         {
            return false;
         }

         return ((this.isTestCompany && !strict) || this.RegisteredModules.Contains(moduleName));
      }

      /// <summary>
      /// Registered means the stored registration names this product with its exact major and minor
      /// version, matches the Dynamics major version and site name, and has not expired. When
      /// nothing could be loaded, strict mode gives false and non-strict mode falls back to the
      /// grace period.
      /// </summary>
      public bool IsRegistered(bool strict)
      {
         bool isRegistered = false;

         bool registrationWasRetrieved = this.GetRegistration();
         if (registrationWasRetrieved)
         {
            isRegistered = this.olympicRegistration != null &&
                           this.olympicRegistration.ProductName == Dex.ProductName &&
                           this.olympicRegistration.VersionMajor == Dex.ProductVersion.Major &&
                           this.olympicRegistration.VersionMinor == Dex.ProductVersion.Minor &&
                           this.olympicRegistration.VersionMajor == this.DynamicsVersionMajor &&
                           this.olympicRegistration.SiteName == this.DynamicsSiteName &&
                           !this.IsExpired;
         }
         else if (!strict)
         {
            // The grace period here is only the test-company flag from the last common info query.
            isRegistered = this.IsInGracePeriod();
         }

         return isRegistered;
      }

      /// <summary>
      /// Order matters: GetCommonRegistrationInfo must run before SetTelemetryOption, because the
      /// telemetry window is measured from the server date that it sets.
      /// </summary>
      public void Refresh()
      {
         this.GetDynamicsRegistration();

         bool setTelemetryOption;
         this.GetOlympicRegistration(out setTelemetryOption);

         this.GetCommonRegistrationInfo();

         // Set before SetTelemetryOption and ProcessTelemetry, which read RegistrationDigest. That
         // getter goes through GetRegistration, which would otherwise call Refresh again and
         // recurse.
         this.registrationRetrieved = true;

         if (setTelemetryOption)
         {
            this.SetTelemetryOption();
         }

         // Called on every refresh, so while the state is Yes each refresh sends another post
         // until one is answered with 204.
         this.ProcessTelemetry();
      }

      /// <summary>
      /// The license text is stored as raw Deflate-compressed bytes, which are inflated into memory
      /// and decoded as UTF-8. A null node or a missing agreement gives null.
      /// </summary>
      private static string GetLicenseAgreementRtf(IxsaRen.Common.Registration.Version3.RegistrationNode registrationNode)
      {
         if (registrationNode?.LicenseAgreement != null)
         {
            using (MemoryStream ms = new MemoryStream(registrationNode.LicenseAgreement))
            {
               using (DeflateStream unCompressedStream = new DeflateStream(ms, CompressionMode.Decompress, true))
               {
                  using (MemoryStream bytes = new MemoryStream())
                  {
                     unCompressedStream.CopyTo(bytes);
                     unCompressedStream.Close();
                     return Encoding.UTF8.GetString(bytes.ToArray());
                  }
               }
            }
         }
         return null;
      }

      private void GetCommonRegistrationInfo()
      {
         // The query runs once per company database. Later calls for the same company keep the
         // cached user count, test flag and server date, so the extra call GetRegistration makes
         // right after Refresh returns at once.
         if (this.lastCompany == Dex.CompanyDatabaseName)
         {
            return;
         }

         // Stored before the query runs, so if the query throws, the next call for the same
         // company does not retry.
         this.lastCompany = Dex.CompanyDatabaseName;

         string query = Sql.GetCommonSystemInfo;

         using (IxsaRen.ReportIntegration.DexAssembly.DataAccess dataAccess = new IxsaRen.ReportIntegration.DexAssembly.DataAccess(UseDatabase.System))
         {
            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(query))
            {
               sqlCommand.AddString("@CompanyDatabase", 128, Dex.CompanyDatabaseName);
               sqlCommand.AddInt("@ActiveUserCount");
               sqlCommand.AddBoolean("@IsTestCompany");
               sqlCommand.AddDateTime("@ServerDate");

               sqlCommand.ExecuteNonQuery();

               // The three parameters added without a value are read back after execution. A null
               // result falls back to 0 users, today's local date and not a test company.
               this.userCount = sqlCommand.GetInt("@ActiveUserCount") ?? 0;
               this.serverDate = sqlCommand.GetDateTime("@ServerDate") ?? DateTime.Today;
               this.isTestCompany = sqlCommand.GetBoolean("@IsTestCompany") ?? false;
            }
         }
      }

      /// <summary>
      /// Only the first row is read. If the query returns no row, the previous site name and major
      /// version are kept.
      /// </summary>
      private void GetDynamicsRegistration()
      {
         string query = Sql.GetDynamicsRegistration;

         using (IxsaRen.ReportIntegration.DexAssembly.DataAccess dataAccess = new IxsaRen.ReportIntegration.DexAssembly.DataAccess(UseDatabase.System))
         {
            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(query))
            {
               using (SqlDataReader reader = sqlCommand.ExecuteReader())
               {
                  if (reader.Read())
                  {
                     this.DynamicsSiteName = reader.GetString("SiteName") ?? string.Empty;
                     this.DynamicsVersionMajor = reader.GetShort("VersionMajor") ?? 0;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Verifies the stored registration row and keeps it only when it is valid and of version
      /// 4.3. setTelemetryOption tells Refresh whether such a registration was found.
      /// </summary>
      private void GetOlympicRegistration(out bool setTelemetryOption)
      {
         setTelemetryOption = false;

         string query = Sql.GetOlympicRegistration;

         using (IxsaRen.ReportIntegration.DexAssembly.DataAccess dataAccess = new IxsaRen.ReportIntegration.DexAssembly.DataAccess(UseDatabase.System))
         {
            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(query))
            {
               sqlCommand.AddInt("@DictionaryID", 387); // Report Integration

               using (SqlDataReader reader = sqlCommand.ExecuteReader())
               {
                  // Cleared before any row is checked, so a missing or rejected registration
                  // leaves no modules.
                  this.registeredModules.Clear();

                  if (reader.Read())
                  {
                     VerifyRegistration verifyRegistration = new VerifyRegistration(reader.GetString("RegistrationXml"), typeof(RegistrationNode));

                     if (verifyRegistration.IsValid && verifyRegistration.RegistrationVersion == "4.3")
                     {
                        this.olympicRegistration = verifyRegistration.RegistrationObject as RegistrationNode;

                        this.olympicRegistrationXml = verifyRegistration.RegistrationXml;
                        // The verifier's digest bytes are kept as Base64 text. This is the value
                        // compared with the saved user default for telemetry.
                        this.registrationDigest = Convert.ToBase64String(verifyRegistration.RegistrationDigest);

                        foreach (string module in this.olympicRegistration.RegisteredModules)
                        {
                           this.registeredModules.Add(module);
                        }

                        setTelemetryOption = true;
                     }
                     else
                     {
                        this.olympicRegistration = null;
                        this.olympicRegistrationXml = string.Empty;
                     }
                  }
                  else
                  {
                     this.olympicRegistration = null;
                     this.olympicRegistrationXml = string.Empty;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Loads on first use when the product is fully set up, and rechecks common info on every
      /// call in case the company changed. Returns true only when a nonblank Dynamics site name, a
      /// nonzero Dynamics major version and a verified registration are all present. When the
      /// product is not fully set up, no query runs and the current fields decide.
      /// </summary>
      private bool GetRegistration()
      {
         if (Dex.ProductFullySetup)
         {
            if (!this.registrationRetrieved)
            {
               this.Refresh();
            }

            this.GetCommonRegistrationInfo();
         }

         return !(string.IsNullOrWhiteSpace(this.DynamicsSiteName) || 
                  this.DynamicsVersionMajor == 0 ||
                  this.olympicRegistration == null);
      }

      private bool IsInGracePeriod()
      {
         return this.isTestCompany;
      }

      /// <summary>
      /// The post runs on the thread pool and the caller does not wait for it. It sends the literal
      /// digest Telemetry with the site name, user count and product version. An exception or any
      /// reply other than 204 leaves the state at Yes.
      /// </summary>
      private void ProcessTelemetry()
      {
         if (processTelemetry == ProcessTelemetryOption.Yes)
         {
            Task.Run(async () =>
            {
               try
               {
                  Task<HttpResponseMessage> httpResponseMessageTask = RegistrationHttpClient.PostAsync(
                     "RegistrationService/v4.3/ReportIntegration/GetRegistration",
                     new GetRegistrationRequest()
                     {
                        RegistrationDigest = "Telemetry",
                        SiteName = this.DynamicsSiteName,
                        UserCount = this.userCount,
                        Version = Dex.ProductVersion
                     }, CancellationToken.None);

                  HttpResponseMessage responseMessage = await httpResponseMessageTask;

                  if (responseMessage.StatusCode == HttpStatusCode.NoContent)
                  {
                     processTelemetry = ProcessTelemetryOption.Done;
                     // Saving the current digest makes SetTelemetryOption see a match in a later
                     // process, so the same registration is not reported twice.
                     UserDefaults.Save(null, TelemetryUserDefaultName, this.RegistrationDigest);
                  }
               }
               catch
               { }
            });
         }
      }

      /// <summary>
      /// Decides once per process, only while the state is NotSet and a registration is loaded.
      /// Example: with the server date as day 0, a renewal on day 30 gives a difference of 30,
      /// inside 1 to 75, so the state becomes Yes unless the saved digest equals the current one. A
      /// renewal on day 0 or day 80, with no expiration in range, gives No.
      /// </summary>
      private void SetTelemetryOption()
      {
         if (processTelemetry == ProcessTelemetryOption.NotSet && this.olympicRegistration != null)
         {
            bool renewalDateWithin = false;
            bool expirationDateWithin = false;

            if (this.olympicRegistration.RenewalDate != null)
            {
               // TimeSpan.Days drops the partial day, so 30.9 days counts as 30. Dates already
               // past give negative values, which fall outside the window.
               int difference = (this.olympicRegistration.RenewalDate.Value - this.serverDate).Days;
               renewalDateWithin = difference.Between(TelemetryLowerBound, TelemetryUpperBound);
            }

            if (this.olympicRegistration.ExpirationDate != null)
            {
               int difference = (this.olympicRegistration.ExpirationDate.Value - this.serverDate).Days;
               expirationDateWithin = difference.Between(TelemetryLowerBound, TelemetryUpperBound);
            }

            if ((renewalDateWithin || expirationDateWithin) && UserDefaults.Get(null, TelemetryUserDefaultName) != RegistrationDigest)
            {
               processTelemetry = ProcessTelemetryOption.Yes;
            }
            else
            {
               processTelemetry = ProcessTelemetryOption.No;
            }
         }
      }
   }
}
