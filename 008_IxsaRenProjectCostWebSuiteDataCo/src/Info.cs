using Newtonsoft.Json;
using System.Collections.Generic;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    /// <summary>
    /// Get the version information in a standard format that can be used to create
    /// a string for presentation on the welcome screen.
    /// </summary>
    public class Info
    {
        /// <summary>
        /// All version fields are plain strings and are passed on as supplied, with no parsing.
        /// </summary>
        public string Company { get; set; }

        public string Copyright { get; set; }

        public string FileVersion { get; set; }

        public string Product { get; set; }

        public string ReleaseDate { get; set; }

        public string Title { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Extended is left out of the JSON when null, so clients that did not ask for extended
        /// info receive no "Extended" key.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ExtendedClass Extended { get; set; }

        /// <summary>
        /// This data is only returned if the GetInfoRequest has IncludeExtendedInfo set to true on the request.
        /// </summary>
        [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
        public class ExtendedClass
        {
            /// <summary>
            /// All appSetting values on the Service are returned.
            ///
            /// Here are some of the standard keys to add/edit on the config file:
            ///
            /// <appSettings>
            ///  <add key="Version.Product" value="2015" />
            ///  <add key="Version.FileDate" value="12/15/2015" />
            ///  <add key="Version.ReleaseDate" value="February 1, 2016" />
            ///  <add key="Debug" value="false" />
            ///  <add key="GP.TargetLicense" value="enforced" />
            /// </appSettings>
            /// </summary>
            public Dictionary<string, string> AppSettings { get; set; }

            /// <summary>
            /// DebugMode is nullable so that an unset value is left out of the JSON, because of the
            /// class-level Ignore setting.
            /// </summary>
            public bool? DebugMode { get; set; }

            public string GPCompany { get; set; }

            public string GPSystem { get; set; }

            public string GPVersion { get; set; }

            public string PCVersion { get; set; }

            /// <summary>
            /// The service's state will be empty if the service is working normally.
            ///
            /// If the service has any errors or fails to initialize, the state value
            /// will contain the error for the service operator to review.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Include)]
            public string State { get; set; }
        }
    }

}
