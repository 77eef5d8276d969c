/*
 * Holds one company's settings as a JSON object. The keys come from the camelCase strings in each
 * JsonProperty attribute, so renaming a C# property keeps the wire format, but editing an
 * attribute string changes it. The currency and sub-cost-category lists use their own collection
 * types. The three boolean flags read as false when their keys are absent.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class Company
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("currencies")]
        public CurrencyCollection Currencies { get; set; }

        [JsonProperty("projectSecurityEnabled")]
        public bool ProjectSecurityEnabled { get; set; }

        [JsonProperty("reasonCodeRequired")]
        public bool ReasonCodeRequired { get; set; }

        /// <summary>
        /// Newtonsoft.Json converts between the JSON string and a Uri.
        /// </summary>
        [JsonProperty("srsReportManagerUrl")]
        public Uri SrsReportManagerUrl { get; set; }

        [JsonProperty("subCostCategories")]
        public SubCostCategoryCollection SubCostCategories { get; set; }

        [JsonProperty("submissionsEnabled")]
        public bool SubmissionsEnabled { get; set; }

        /// <summary>
        /// No NullValueHandling is set on the six label strings, so an unset label is written as
        /// JSON null rather than left out.
        /// </summary>
        [JsonProperty("userDefinedCurrency1Label")]
        public string UserDefinedCurrency1Label { get; set; }

        [JsonProperty("userDefinedCurrency2Label")]
        public string UserDefinedCurrency2Label { get; set; }

        [JsonProperty("userDefinedDate1Label")]
        public string UserDefinedDate1Label { get; set; }

        [JsonProperty("userDefinedDate2Label")]
        public string UserDefinedDate2Label { get; set; }

        [JsonProperty("userDefinedString1Label")]
        public string UserDefinedString1Label { get; set; }

        [JsonProperty("userDefinedString2Label")]
        public string UserDefinedString2Label { get; set; }
    }
}
