/*
 * Exposes the "App" section of the reporting settings JSON as typed properties that write straight
 * back into that section. The constructor gets or creates the section. A new section is filled by
 * Defaults through the setters, and an existing one is read into the fields by UpdateLocals
 * without any write. From then on each setter, and each change to AllowedOrigins, calls
 * UpdateElement, which rewrites all seventeen keys from the fields rather than only the one that
 * changed. Strings holds the key names used for both reading and writing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.AppSettings
{
    public class App
    {
        public App(JObject appSettings)
        {
            // Created before either branch runs, because both the defaults and UpdateLocals fill
            // this collection.
            allowedOrigins = new ObservableCollection<string>();
            // isNewElement decides between filling in defaults and reading the existing values.
            app = appSettings.GetOrAddJObject(nameof(App), out var isNewElement);
            if (isNewElement)
            {
                // Each default goes through a setter and so triggers a full rewrite. Earlier
                // rewrites pass fields not yet assigned as null, and only after the last one,
                // WebSuiteDomain, does every key hold its default.
                Defaults.AddDefaults(this);
            }
            else
            {
                // The fields are assigned directly here, so loading an existing section does not
                // rewrite it.
                UpdateLocals();
            }

            // Subscribed only after loading, so neither the "*" added by the defaults nor the fill
            // in UpdateLocals triggers a rewrite of its own. That "*" still reaches the JSON with
            // the next setter call, HttpsEnabled. After this point any add, remove or clear
            // rewrites the whole section.
            AllowedOrigins.CollectionChanged += (s, e) => UpdateElement();
        }

        /// <summary>
        /// There is no setter: callers change origins by editing this collection in place, which is
        /// what the subscription watches.
        /// </summary>
        public ObservableCollection<string> AllowedOrigins { get => allowedOrigins; }

        /// <summary>
        /// Every setter below follows this pattern: it stores the field and then rewrites the whole
        /// section, even when the new value equals the old one. The nullable types let a key that
        /// is absent or null in the JSON load as null.
        /// </summary>
        public bool? HttpsEnabled
        {
            get => httpsEnabled;
            set
            {
                httpsEnabled = value;
                UpdateElement();
            }
        }

        public int? JwtExpiryInMinutes
        {
            get => jwtExpiryInMinutes;
            set
            {
                jwtExpiryInMinutes = value;
                UpdateElement();
            }
        }
        public string JwtSigningKey
        {
            get => jwtSigningKey;
            set
            {
                jwtSigningKey = value;
                UpdateElement();
            }
        }

        public string JwtValidAudience
        {
            get => jwtValidAudience;
            set
            {
                jwtValidAudience = value;
                UpdateElement();
            }
        }

        public string JwtValidIssuer
        {
            get => jwtValidIssuer;
            set
            {
                jwtValidIssuer = value;
                UpdateElement();
            }
        }

        public bool? LockoutFeaturesEnabled
        {
            get => lockoutFeaturesEnabled;
            set
            {
                lockoutFeaturesEnabled = value;
                UpdateElement();
            }
        }

        public int? LockoutWindowTimespanMinutes
        {
            get => lockoutWindowTimespanMinutes;
            set
            {
                lockoutWindowTimespanMinutes = value;
                UpdateElement();
            }
        }

        public bool? RemoteTraceEnabled
        {
            get => remoteTraceEnabled;
            set
            {
                remoteTraceEnabled = value;
                UpdateElement();
            }
        }

        public bool? SecureHttpOnly
        {
            get => secureHttpOnly;
            set
            {
                secureHttpOnly = value;
                UpdateElement();
            }
        }

        public int? SqlCommandTimeout
        {
            get => sqlCommandTimeout;
            set
            {
                sqlCommandTimeout = value;
                UpdateElement();
            }
        }

        public string SqlServer
        {
            get => sqlServer;
            set
            {
                sqlServer = value;
                UpdateElement();
            }
        }

        public string SystemDatabase
        {
            get => systemDatabase;
            set
            {
                systemDatabase = value;
                UpdateElement();
            }
        }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                UpdateElement();
            }
        }

        public bool? TraceEnabled
        {
            get => traceEnabled;
            set
            {
                traceEnabled = value;
                UpdateElement();
            }
        }

        public bool? UseWindowsAuthentication
        {
            get => useWindowsAuthentication;
            set
            {
                useWindowsAuthentication = value;
                UpdateElement();
            }
        }

        public string WebSuiteDomain
        {
            get => webSuiteDomain;
            set
            {
                webSuiteDomain = value;
                UpdateElement();
            }
        }

        /// <summary>
        /// The section object returned by GetOrAddJObject; UpdateElement writes into it and
        /// UpdateLocals reads from it.
        /// </summary>
        JObject app;

        ObservableCollection<String> allowedOrigins;
        bool? httpsEnabled;
        int? jwtExpiryInMinutes;
        string jwtSigningKey;
        string jwtValidAudience;
        string jwtValidIssuer;
        bool? lockoutFeaturesEnabled;
        int? lockoutWindowTimespanMinutes;
        bool? remoteTraceEnabled;
        bool? secureHttpOnly;
        int? sqlCommandTimeout;
        string sqlServer;
        string systemDatabase;
        string title;
        bool? traceEnabled;
        bool? useWindowsAuthentication;
        string webSuiteDomain;

        /// <summary>
        /// Removes all seventeen keys first and then sets each one again from its field or the
        /// collection. A single property change therefore costs seventeen removals and seventeen
        /// writes.
        /// </summary>
        void UpdateElement()
        {
            app.Property(Strings.AllowedOrigins)?.Remove();
            app.Property(Strings.HttpsEnabled)?.Remove();
            app.Property(Strings.JwtExpiryInMinutes)?.Remove();
            app.Property(Strings.JwtSigningKey)?.Remove();
            app.Property(Strings.JwtValidAudience)?.Remove();
            app.Property(Strings.JwtValidIssuer)?.Remove();
            app.Property(Strings.LockoutFeaturesEnabled)?.Remove();
            app.Property(Strings.LockoutWindowTimespanMinutes)?.Remove();
            app.Property(Strings.RemoteTraceEnabled)?.Remove();
            app.Property(Strings.SecureHttpOnly)?.Remove();
            app.Property(Strings.SqlCommandTimeout)?.Remove();
            app.Property(Strings.SqlServer)?.Remove();
            app.Property(Strings.SystemDatabase)?.Remove();
            app.Property(Strings.Title)?.Remove();
            app.Property(Strings.TraceEnabled)?.Remove();
            app.Property(Strings.UseWindowsAuthentication)?.Remove();
            app.Property(Strings.WebSuiteDomain)?.Remove();

            // The collection itself is handed over, so the origins written are always those
            // current at this call.
            app.SetPropertyValue(Strings.AllowedOrigins, AllowedOrigins);
            app.SetPropertyValue(Strings.HttpsEnabled, httpsEnabled);
            app.SetPropertyValue(Strings.JwtExpiryInMinutes, jwtExpiryInMinutes);
            app.SetPropertyValue(Strings.JwtSigningKey, jwtSigningKey);
            app.SetPropertyValue(Strings.JwtValidAudience, jwtValidAudience);
            app.SetPropertyValue(Strings.JwtValidIssuer, jwtValidIssuer);
            app.SetPropertyValue(Strings.LockoutFeaturesEnabled, lockoutFeaturesEnabled);
            app.SetPropertyValue(Strings.LockoutWindowTimespanMinutes, lockoutWindowTimespanMinutes);
            app.SetPropertyValue(Strings.RemoteTraceEnabled, remoteTraceEnabled);
            app.SetPropertyValue(Strings.SecureHttpOnly, secureHttpOnly);
            app.SetPropertyValue(Strings.SqlCommandTimeout, sqlCommandTimeout);
            app.SetPropertyValue(Strings.SqlServer, sqlServer);
            app.SetPropertyValue(Strings.SystemDatabase, systemDatabase);
            app.SetPropertyValue(Strings.Title, title);
            app.SetPropertyValue(Strings.TraceEnabled, traceEnabled);
            app.SetPropertyValue(Strings.UseWindowsAuthentication, useWindowsAuthentication);
            app.SetPropertyValue(Strings.WebSuiteDomain, webSuiteDomain);
        }

        /// <summary>
        /// JObject's indexer returns null for a missing key, and the explicit nullable and string
        /// casts turn a null token into null, so a missing scalar key loads as null. AllowedOrigins
        /// is different: its token is dereferenced through Values, so that key has to be present
        /// for loading to succeed.
        /// </summary>
        void UpdateLocals()
        {
            allowedOrigins.Clear();
            allowedOrigins.AddRange(app[Strings.AllowedOrigins].Values<string>());
            httpsEnabled = (bool?)app[Strings.HttpsEnabled];
            jwtExpiryInMinutes = (int?)app[Strings.JwtExpiryInMinutes];
            jwtSigningKey = (string)app[Strings.JwtSigningKey];
            jwtValidAudience = (string)app[Strings.JwtValidAudience];
            jwtValidIssuer = (string)app[Strings.JwtValidIssuer];
            lockoutFeaturesEnabled = (bool?)app[Strings.LockoutFeaturesEnabled];
            lockoutWindowTimespanMinutes = (int?)app[Strings.LockoutWindowTimespanMinutes];
            remoteTraceEnabled = (bool?)app[Strings.RemoteTraceEnabled];
            secureHttpOnly = (bool?)app[Strings.SecureHttpOnly];
            sqlCommandTimeout = (int?)app[Strings.SqlCommandTimeout];
            sqlServer = (string)app[Strings.SqlServer];
            systemDatabase = (string)app[Strings.SystemDatabase];
            title = (string)app[Strings.Title];
            traceEnabled = (bool?)app[Strings.TraceEnabled];
            useWindowsAuthentication = (bool?)app[Strings.UseWindowsAuthentication];
            webSuiteDomain = (string)app[Strings.WebSuiteDomain];
        }

        /// <summary>
        /// Used only when the section is new. An existing section with missing keys keeps them null
        /// instead of taking these values.
        /// </summary>
        static internal class Defaults
        {
            static internal void AddDefaults(App app)
            {
                app.AllowedOrigins.Add("*");
                app.HttpsEnabled = false;
                app.JwtExpiryInMinutes = 30;
                app.JwtSigningKey = String.Empty;
                app.JwtValidAudience = String.Empty;
                app.JwtValidIssuer = String.Empty;
                app.LockoutFeaturesEnabled = true;
                app.LockoutWindowTimespanMinutes = 30;
                app.RemoteTraceEnabled = false;
                app.SecureHttpOnly = false;
                app.SqlCommandTimeout = 30;
                app.SqlServer = String.Empty;
                app.SystemDatabase = String.Empty;
                app.Title = "PC Web Suite";
                app.TraceEnabled = false;
                app.UseWindowsAuthentication = false;
                app.WebSuiteDomain = String.Empty;
            }
        }

        /// <summary>
        /// These names serve both reading and writing, so renaming one changes the JSON key in both
        /// directions; the section itself is looked up by nameof(App).
        /// </summary>
        static internal class Strings
        {
            internal const string AllowedOrigins = "AllowedOrigins";
            internal const string App = "App";
            internal const string HttpsEnabled = "HttpsEnabled";
            internal const string JwtExpiryInMinutes = "JwtExpiryInMinutes";
            internal const string JwtSigningKey = "JwtSigningKey";
            internal const string JwtValidAudience = "JwtValidAudience";
            internal const string JwtValidIssuer = "JwtValidIssuer";
            internal const string LockoutFeaturesEnabled = "LockoutFeaturesEnabled";
            internal const string LockoutWindowTimespanMinutes = "LockoutWindowTimespanMinutes";
            internal const string RemoteTraceEnabled = "RemoteTraceEnabled";
            internal const string SecureHttpOnly = "SecureHttpOnly";
            internal const string SqlCommandTimeout = "SqlCommandTimeout";
            internal const string SqlServer = "SqlServer";
            internal const string SystemDatabase = "SystemDatabase";
            internal const string Title = "Title";
            internal const string TraceEnabled = "TraceEnabled";
            internal const string UseWindowsAuthentication = "UseWindowsAuthentication";
            internal const string WebSuiteDomain = "WebSuiteDomain";
        }
    }
}
