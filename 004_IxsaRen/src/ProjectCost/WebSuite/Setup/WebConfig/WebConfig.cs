/*
 * Loads the main web.config from the current working directory into typed properties, applying a
 * default for each missing or unparsable app setting. Save writes every property back into the XML
 * and then calls the base class to sort the sections and write the file. On load, the
 * AttachmentTypes setting is parsed into an option and an extension list, WindowsAuthentication is
 * derived from WebSuiteDomain, and the trace flags are read from system.web/trace.
 * ConnectionString is never loaded. It is only written, in encrypted form, when a caller has set
 * it to a non-blank value.
 */
namespace IxsaRen.ProjectCost.WebSuite.Setup.WebConfig
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    internal class WebConfig : WebConfigBase
    {
        public WebConfig()
            : base(Path.Combine(Directory.GetCurrentDirectory(), "web.config"))
        {
            // The list must exist before GetConfiguration runs, because that method clears and
            // fills it.
            AttachmentTypes = new List<String>();
            GetConfiguration();
        }

        public Decimal AllowableVarianceMinimum { get; set; }

        /// <summary>
        /// The setter is absent, so callers edit the contents of this one list and Save serializes
        /// whatever it holds.
        /// </summary>
        public List<String> AttachmentTypes { get; }

        public DataContracts.AttachmentTypes AttachmentTypesOption { get; set; }

        public String ConnectionString { get; set; }

        public Boolean DisableExpense { get; set; }

        public Boolean DisableTime { get; set; }

        public String EmailAlertSubject { get; set; }

        public String EmailAlertTemplateFile { get; set; }

        public String InitializeApprovalBy { get; set; }

        public Boolean LockoutFeaturesEnabled { get; set; }

        public Int32 LockoutWindowMinutes { get; set; }

        public Int32 MaxAttachmentSize { get; set; }

        public Int32 PayPeriodReturnDays { get; set; }

        public Int32 RecentTransactionLimitDays { get; set; }

        public Int32 RecentTransactionLimitNumber { get; set; }

        public String SecurityKey { get; set; }

        public Boolean ServiceLogEnabled { get; set; }

        public Int32 ServiceLogRetentionDays { get; set; }

        public Int32 SqlCommandTimeout { get; set; }

        public Boolean SqlConnectionTcpOnly { get; set; }

        public String SqlServer { get; set; }

        public String SrsReportManagerUrlOverride { get; set; }

        public Boolean StandardSalesOrderComments { get; set; }

        public Int32 SubmissionReturnCount { get; set; }

        public String SystemDatabase { get; set; }

        public Boolean TraceEnabled { get; set; }

        public Boolean TraceRemoteEnabled { get; set; }

        public String WebSuiteDomain { get; set; }

        public Boolean WindowsAuthentication { get; set; }

        public Boolean Save()
        {
            SetConfiguration();
            return SaveFile();
        }

        /// <summary>
        /// Builds the output as the 16 random IV bytes followed by the AES ciphertext, then
        /// Base64-encodes the whole buffer. A reader must take the first 16 bytes as the IV before
        /// decrypting the rest. Before AES is applied, the UTF-8 text is wrapped with DPAPI at
        /// LocalMachine scope, so unwrapping only works on the same machine.
        /// </summary>
        private static String Encrypt(String s)
        {
            var encrypted = new List<Byte>();

            var iv = new Byte[16];
            using (var rngCryptoServiceProvider = new RNGCryptoServiceProvider())
            {
                rngCryptoServiceProvider.GetBytes(iv);
            }

            using (var aesProvider = new AesCryptoServiceProvider())
            {
                aesProvider.IV = iv;
                aesProvider.Key = new Byte[16]; // Key placeholder

                // The IV goes in front of the ciphertext so a reader can recover it.
                encrypted.AddRange(iv);

                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, aesProvider.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = ProtectedData.Protect(
                            Encoding.UTF8.GetBytes(s),
                            new Byte[16], // Entropy placeholder
                            DataProtectionScope.LocalMachine);
                        cs.Write(bytes, 0, bytes.Length);
                        // FlushFinalBlock writes the final padded block into the MemoryStream.
                        // Without it, the last partial block would be missing from ms.ToArray.
                        cs.FlushFinalBlock();
                        cs.Close();

                        // MemoryStream.ToArray still returns the data after the CryptoStream has
                        // closed the underlying stream.
                        encrypted.AddRange(ms.ToArray());
                    }
                }
            }

            return Convert.ToBase64String(encrypted.ToArray());
        }

        private void GetConfiguration()
        {
            // Each getter returns its default when the key is absent. For example, with no
            // AllowableVarianceMinimum entry the value is 0.01.
            AllowableVarianceMinimum = GetDecimalAppSetting("AllowableVarianceMinimum", 0.01M);
            DisableExpense = GetBoolAppSetting("DisableExpense");
            DisableTime = GetBoolAppSetting("DisableTime");
            EmailAlertSubject = GetStringAppSetting("EmailAlertSubject", "Time & Expense Transactions Need Your Attention");
            EmailAlertTemplateFile = GetStringAppSetting("EmailAlertTemplateFile", "emailalert_plaintext.xslt");
            InitializeApprovalBy = GetStringAppSetting("InitializeApprovalBy", "UserAndProjectSecurity");
            LockoutFeaturesEnabled = GetBoolAppSetting("LockoutFeaturesEnabled", true);
            LockoutWindowMinutes = GetIntAppSetting("LockoutWindowMinutes", 30);
            MaxAttachmentSize = GetIntAppSetting("MaxAttachmentSize", 10485760);
            PayPeriodReturnDays = GetIntAppSetting("PayPeriodReturnDays", 100);
            RecentTransactionLimitDays = GetIntAppSetting("RecentTransactionLimitDays", 30);
            RecentTransactionLimitNumber = GetIntAppSetting("RecentTransactionLimitNumber", 10);
            // Keys with no default come back null when absent. Save then skips the null, so a
            // missing key stays missing.
            SecurityKey = GetStringAppSetting("SecurityKey");
            ServiceLogEnabled = GetBoolAppSetting("ServiceLogEnabled");
            ServiceLogRetentionDays = GetIntAppSetting("ServiceLogRetentionDays", 7);
            SqlCommandTimeout = GetIntAppSetting("SqlCommandTimeout", 30);
            SqlConnectionTcpOnly = GetBoolAppSetting("SqlConnectionTcpOnly");
            SqlServer = GetStringAppSetting("SqlServer", String.Empty);
            SrsReportManagerUrlOverride = GetStringAppSetting("SrsReportManagerUrlOverride");
            StandardSalesOrderComments = GetBoolAppSetting("StandardSalesOrderComments", true);
            SubmissionReturnCount = GetIntAppSetting("SubmissionReturnCount", 6);
            SystemDatabase = GetStringAppSetting("SystemDatabase", String.Empty);
            WebSuiteDomain = GetStringAppSetting("WebSuiteDomain");

            // Parses values of the form "Prefix:ext,ext". For example, "Deny: .exe, .bat" splits
            // into "Deny" and " .exe, .bat", gives DenyListed, and trims each entry and strips its
            // dots to get "exe" and "bat". A value without exactly one colon, such as the default
            // "All" or "Allow:a:b", keeps the option at All.
            AttachmentTypes.Clear();
            AttachmentTypesOption = DataContracts.AttachmentTypes.All;
            var attachmentTypeParts = GetStringAppSetting("AttachmentTypes", "All").Split(':');
            if (attachmentTypeParts != null && attachmentTypeParts.Length == 2)
            {
                // The prefix match ignores case, so "ALLOW" and "allow" both select AllowListed.
                // Any other prefix leaves the option at All and the list empty.
                switch (attachmentTypeParts[0].ToLowerInvariant())
                {
                    case "allow":
                        AttachmentTypesOption = DataContracts.AttachmentTypes.AllowListed;
                        break;
                    case "deny":
                        AttachmentTypesOption = DataContracts.AttachmentTypes.DenyListed;
                        break;
                }

                if (AttachmentTypesOption != DataContracts.AttachmentTypes.All)
                {
                    // Every dot is removed, not just a leading one, so "tar.gz" becomes "targz".
                    // Entries that are empty after trimming, as in "Allow:exe,,", are dropped.
                    foreach (var item in attachmentTypeParts[1].Split(',').Select(s => s.Trim().Replace(".", String.Empty)).Where(s => !String.IsNullOrWhiteSpace(s)))
                    {
                        AttachmentTypes.Add(item);
                    }
                }
            }

            // WindowsAuthentication is derived on every load and is not written by Save. It is
            // true exactly when WebSuiteDomain holds non-whitespace text.
            if (!String.IsNullOrWhiteSpace(WebSuiteDomain))
            {
                WindowsAuthentication = true;
            }
            else
            {
                WindowsAuthentication = false;
            }

            var traceElement = Configuration.XPathSelectElement("system.web/trace");
            // The comparison with true treats a missing element, a missing attribute or an
            // unparsable value as false.
            TraceEnabled = traceElement?.Attribute("enabled")?.Value.ToBoolean() == true;
            // Remote tracing counts as enabled only when localOnly parses to false. An absent
            // localOnly gives false.
            TraceRemoteEnabled = traceElement?.Attribute("localOnly")?.Value.ToBoolean() == false;
        }

        private void SetConfiguration()
        {
            SetConfiguration_AppSettingsSection();
            SetConfiguration_ConnectionStringsSection();
            SetConfiguration_SystemWebSection();
        }

        private void SetConfiguration_AppSettingsSection()
        {
            // Serializes to the form the loader parses. For example, AllowListed with
            // ["exe","bat"] gives "Allow:exe,bat". An empty list gives "Allow:", which reloads as
            // AllowListed with no extensions.
            String attachmentTypes = "All";
            switch (AttachmentTypesOption)
            {
                case DataContracts.AttachmentTypes.AllowListed:
                    attachmentTypes = "Allow:" + String.Join(",", AttachmentTypes);
                    break;
                case DataContracts.AttachmentTypes.DenyListed:
                    attachmentTypes = "Deny:" + String.Join(",", AttachmentTypes);
                    break;
            }

            // AllowedOrigins and Title are removed here but never written back, so a Save drops
            // those keys from the file.
            RemoveAppSetting("AllowableVarianceMinimum");
            RemoveAppSetting("AllowedOrigins");
            RemoveAppSetting("AttachmentTypes");
            RemoveAppSetting("DisableExpense");
            RemoveAppSetting("DisableTime");
            RemoveAppSetting("EmailAlertSubject");
            RemoveAppSetting("EmailAlertTemplateFile");
            RemoveAppSetting("InitializeApprovalBy");
            RemoveAppSetting("LockoutFeaturesEnabled");
            RemoveAppSetting("LockoutWindowMinutes");
            RemoveAppSetting("MaxAttachmentSize");
            RemoveAppSetting("PayPeriodReturnDays");
            RemoveAppSetting("RecentTransactionLimitDays");
            RemoveAppSetting("RecentTransactionLimitNumber");
            RemoveAppSetting("SecurityKey");
            RemoveAppSetting("ServiceLogEnabled");
            RemoveAppSetting("ServiceLogRetentionDays");
            RemoveAppSetting("SqlCommandTimeout");
            RemoveAppSetting("SqlConnectionTcpOnly");
            RemoveAppSetting("SqlServer");
            RemoveAppSetting("SrsReportManagerUrlOverride");
            RemoveAppSetting("StandardSalesOrderComments");
            RemoveAppSetting("SubmissionReturnCount");
            RemoveAppSetting("SystemDatabase");
            RemoveAppSetting("Title");
            RemoveAppSetting("WebSuiteDomain");

            SetAppSetting("AllowableVarianceMinimum", AllowableVarianceMinimum);
            SetAppSetting("AttachmentTypes", attachmentTypes);
            SetAppSetting("DisableExpense", DisableExpense);
            SetAppSetting("DisableTime", DisableTime);
            SetAppSetting("EmailAlertSubject", EmailAlertSubject);
            SetAppSetting("EmailAlertTemplateFile", EmailAlertTemplateFile);
            SetAppSetting("InitializeApprovalBy", InitializeApprovalBy);
            SetAppSetting("LockoutFeaturesEnabled", LockoutFeaturesEnabled);
            SetAppSetting("LockoutWindowMinutes", LockoutWindowMinutes);
            SetAppSetting("MaxAttachmentSize", MaxAttachmentSize);
            SetAppSetting("PayPeriodReturnDays", PayPeriodReturnDays);
            SetAppSetting("RecentTransactionLimitDays", RecentTransactionLimitDays);
            SetAppSetting("RecentTransactionLimitNumber", RecentTransactionLimitNumber);
            SetAppSetting("SecurityKey", SecurityKey);
            SetAppSetting("ServiceLogEnabled", ServiceLogEnabled);
            SetAppSetting("ServiceLogRetentionDays", ServiceLogRetentionDays);
            SetAppSetting("SqlCommandTimeout", SqlCommandTimeout);
            SetAppSetting("SqlConnectionTcpOnly", SqlConnectionTcpOnly);
            SetAppSetting("SqlServer", SqlServer);
            SetAppSetting("SrsReportManagerUrlOverride", SrsReportManagerUrlOverride);
            SetAppSetting("StandardSalesOrderComments", StandardSalesOrderComments);
            SetAppSetting("SubmissionReturnCount", SubmissionReturnCount);
            SetAppSetting("SystemDatabase", SystemDatabase);
            SetAppSetting("WebSuiteDomain", WebSuiteDomain);
        }

        /// <summary>
        /// A blank ConnectionString leaves any existing ProjectCostWebSuite entry as it is.
        /// Otherwise the old entry is removed and a new one with the encrypted value is appended.
        /// </summary>
        private void SetConfiguration_ConnectionStringsSection()
        {
            if (!String.IsNullOrWhiteSpace(ConnectionString))
            {
                Configuration.XPathSelectElement("connectionStrings/add[@name='ProjectCostWebSuite']")?.Remove();
                var element = new XElement(
                    "add",
                    new XAttribute("name", "ProjectCostWebSuite"),
                    new XAttribute("connectionString", Encrypt(ConnectionString)));
                Configuration.GetOrAddElement("connectionStrings").Add(element);
            }
        }

        private void SetConfiguration_SystemWebSection()
        {
            // Matches the reporting viewer's config writer: debug compilation is turned off, trace
            // comes from the two flags, and requestLimit is fixed at 200.
            var systemWebElement = Configuration.GetOrAddElement("system.web");
            systemWebElement.GetOrAddElement("compilation").GetOrAddAttribute("debug").SetValue(false);
            var traceElement = systemWebElement.GetOrAddElement("trace");
            traceElement.GetOrAddAttribute("enabled").SetValue(TraceEnabled);
            traceElement.GetOrAddAttribute("localOnly").SetValue(!TraceRemoteEnabled);
            traceElement.GetOrAddAttribute("requestLimit").SetValue(200);
        }
    }
}
