/*
 * Holds optional extra details for Info, with null handling chosen separately for each key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class ExtendedInfo
    {
        /// <summary>
        /// With Ignore, a null value leaves the key out. A serialized object may therefore omit
        /// appSettings, debugMode, fileDateTime and gpCompany entirely. The nullable bool and
        /// DateTime are what let the two value-type keys be null.
        /// </summary>
        [JsonProperty("appSettings", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, object> AppSettings { get; set; }

        [JsonProperty("debugMode", NullValueHandling = NullValueHandling.Ignore)]
        public bool? DebugMode { get; set; }

        [JsonProperty("fileDateTime", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? FileDateTime { get; set; }

        [JsonProperty("gpCompany", NullValueHandling = NullValueHandling.Ignore)]
        public string GPCompany { get; set; }

        [JsonProperty("gpSystem")]
        public string GPSystem { get; set; }

        [JsonProperty("gpVersion")]
        public string GPVersion { get; set; }

        [JsonProperty("pcVersion")]
        public string PCVersion { get; set; }

        /// <summary>
        /// Include forces state to be written as null, even when the serializer's own setting
        /// ignores nulls, because the property-level setting takes precedence.
        /// </summary>
        [JsonProperty("state", NullValueHandling = NullValueHandling.Include)]
        public string State { get; set; }
    }
}
