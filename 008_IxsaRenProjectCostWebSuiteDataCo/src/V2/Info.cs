/*
 * Reports product and build details as plain strings. Because releaseDate is a string, no date
 * parsing happens when it is deserialized.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class Info
    {
        [JsonProperty("company")]
        public string Company { get; set; }

        [JsonProperty("copyright")]
        public string Copyright { get; set; }

        [JsonProperty("fileVersion")]
        public string FileVersion { get; set; }

        [JsonProperty("product")]
        public string Product { get; set; }

        [JsonProperty("releaseDate")]
        public string ReleaseDate { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// With Ignore, the extended key is left out of the JSON entirely when Extended is null, so
        /// readers must handle its absence.
        /// </summary>
        [JsonProperty("extended", NullValueHandling = NullValueHandling.Ignore)]
        public ExtendedInfo Extended { get; set; }
    }
}
