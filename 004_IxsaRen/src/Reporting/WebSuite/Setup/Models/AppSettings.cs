/*
 * Defines the data-contract settings tree for the web suite. AppSettings owns one
 * LoggingConfiguration, one ConnectionStringsConfiguration and one AppConfiguration, and each
 * constructor fills in its own defaults. Members are internal but marked DataMember, and
 * DataContractSerializer still reads and writes such members. LogLevel stores the chosen level as
 * a plain string taken from its static names. PasswordConfiguration is not part of the tree and
 * works out its minimum length from the other rules it is given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    [DataContract]
    internal class AppSettings
    {
        /// <summary>
        /// Builds a complete default tree so that no section is null. The nine arguments passed to
        /// AppConfiguration equal its declared defaults, and the remaining lockout, signing key and
        /// token expiry parameters are left at their defaults, so App matches a plain
        /// AppConfiguration().
        /// </summary>
        public AppSettings()
        {
            this.Logging = new LoggingConfiguration();
            this.ConnectionStrings = new ConnectionStringsConfiguration();
            this.App = new AppConfiguration("Northbridge Reporting", false, false, false, false, false, 30, "(local)", "DYNAMICS");
        }

        [DataMember]
        internal LoggingConfiguration Logging { get; set; }

        [DataMember]
        internal ConnectionStringsConfiguration ConnectionStrings { get; set; }

        [DataMember]
        internal AppConfiguration App { get; set; }
    }

    [DataContract]
    internal class LoggingConfiguration
    {
        private readonly bool includeScopesDefault = false;

        public LoggingConfiguration()
        {
            this.LogLevel = new LogLevel();
            this.IncludeScopes = this.includeScopesDefault;
        }

        [DataMember]
        internal LogLevel LogLevel { get; set; }

        [DataMember]
        internal bool IncludeScopes { get; set; }
    }

    [DataContract]
    internal class LogLevel
    {
        public LogLevel()
        {
            // Inside this class, LogLevel.Error names the static property, so Default starts as
            // the string Error rather than as an enum value.
            this.Default = LogLevel.Error;
        }

        [DataMember]
        internal string Default { get; set; }

        /// <summary>
        /// The static names are not data members, so only Default is serialized, and Default can
        /// still hold any other string.
        /// </summary>
        public static string Trace { get; } = "Trace";

        public static string Debug { get; } = "Debug";

        public static string Info { get; } = "Info";

        public static string Warning { get; } = "Warning";

        public static string Error { get; } = "Error";
    }

    [DataContract]
    internal class ConnectionStringsConfiguration
    {
        /// <summary>
        /// No constructor sets this property, so it stays null until something assigns it.
        /// </summary>
        [DataMember]
        internal string ProjectCostWebSuite { get; set; }
    }


    [DataContract]
    internal class AppConfiguration
    {
        /// <summary>
        /// WebSuiteDomain, JwtValidIssuer and JwtValidAudience are not parameters and cannot be set
        /// through this constructor; assign them afterwards.
        /// </summary>
        public AppConfiguration(string title = "Northbridge Reporting", bool useWindowsAuthentication = false, bool secureHttpOnly = false, bool httpsEnabled = false, bool traceEnabled = false, bool remoteTraceEnabled = false, int sqlCommandTimeout = 30, string sqlServer = "(local)", string systemDatabase = "DYNAMICS", bool lockoutFeaturesEnabledDefault = true, int lockoutWindowTimespanMinutesDefault = 30, string signingKey = "", int tokenExpiryMinutes = 30)
        {
            this.WebSuiteDomain = "";
            this.Title = title;
            this.UseWindowsAuthentication = useWindowsAuthentication;
            this.SecureHttpOnly = secureHttpOnly;
            this.HttpsEnabled = httpsEnabled;
            this.TraceEnabled = traceEnabled;
            this.RemoteTraceEnabled = remoteTraceEnabled;
            this.SqlCommandTimeout = sqlCommandTimeout;
            this.SqlServer = sqlServer;
            this.SystemDatabase = systemDatabase;
            this.LockoutFeaturesEnabled = lockoutFeaturesEnabledDefault;
            this.LockoutWindowTimespanMinutes = lockoutWindowTimespanMinutesDefault;
            this.JwtValidAudience = "";
            this.JwtValidIssuer = "";
            this.JwtSigningKey = signingKey;
            this.JwtExpiryInMinutes = tokenExpiryMinutes;
            // Starts as an empty list rather than null, so callers can add origins without a null
            // check.
            this.AllowedOrigins = new List<string>();
        }

        [DataMember]
        internal string WebSuiteDomain { get; set; }

        [DataMember]
        internal string Title { get; set; }

        [DataMember]
        internal bool UseWindowsAuthentication { get; set; }

        [DataMember]
        internal bool SecureHttpOnly { get; set; }

        [DataMember]
        internal bool HttpsEnabled { get; set; }

        [DataMember]
        internal bool TraceEnabled { get; set; }

        [DataMember]
        internal bool RemoteTraceEnabled { get; set; }

        [DataMember]
        internal int SqlCommandTimeout { get; set; }

        [DataMember]
        internal string SqlServer { get; set; }

        [DataMember]
        internal string SystemDatabase { get; set; }

        [DataMember]
        internal bool LockoutFeaturesEnabled { get; set; }

        [DataMember]
        internal int LockoutWindowTimespanMinutes { get; set; }

        [DataMember]
        internal string JwtSigningKey { get; set; }

        [DataMember]
        internal string JwtValidIssuer { get; set; }

        [DataMember]
        internal string JwtValidAudience { get; set; }

        [DataMember]
        internal int JwtExpiryInMinutes { get; set; }

        [DataMember]
        internal List<string> AllowedOrigins { get; set; }
    }

    [DataContract]
    internal class PasswordConfiguration
    {
        public PasswordConfiguration(int minimumLength = 0, int minimumNumeric = 0, int minimumPunctuation = 0, bool requireMixedCase = false)
        {
            // When any minimum is set, the length is raised to at least the numeric count plus the
            // punctuation count plus the letters: two letters when mixed case is required,
            // otherwise one. For example, length 6, numeric 3, punctuation 2 and mixed case gives
            // Max(6, 3 + 2 + 2) = 7.
            if (minimumLength > 0 || minimumNumeric > 0 || minimumPunctuation > 0)
            {
                this.MinimumLength = System.Math.Max(minimumLength, (minimumNumeric + minimumPunctuation + (requireMixedCase ? 2 : 1)));
            }
            else
            {
                // When no minimum is positive, the given length is kept as it is, even if mixed
                // case is required, so 0 stays 0.
                this.MinimumLength = minimumLength;
            }

            this.MinimumNumeric = minimumNumeric;
            this.MinimumPunctuation = minimumPunctuation;
            this.RequireMixedCase = requireMixedCase;
        }

        [DataMember]
        internal int MinimumLength { get; set; }

        [DataMember]
        internal int MinimumNumeric { get; set; }

        [DataMember]
        internal int MinimumPunctuation { get; set; }

        [DataMember]
        internal bool RequireMixedCase { get; set; }
    }
}
