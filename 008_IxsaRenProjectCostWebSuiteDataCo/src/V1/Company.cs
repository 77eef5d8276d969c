/*
 * Holds a company's settings for the V1 JSON contract and converts them to and from the V2 Company
 * with two implicit operators that copy all fourteen properties by assignment. The currency and
 * sub-cost-category collections are assigned as whole values; where their types differ between
 * versions, the assignment depends on implicit collection conversions like those declared on the
 * other collection classes. A null source yields null in either direction.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class Company
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Company(Company v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Company();
            v2.CompanyId = v1.CompanyId;
            v2.CompanyName = v1.CompanyName;
            // A property added to Company must be copied in both operators, or the conversion
            // drops it silently.
            v2.Currencies = v1.Currencies;
            v2.ProjectSecurityEnabled = v1.ProjectSecurityEnabled;
            v2.ReasonCodeRequired = v1.ReasonCodeRequired;
            v2.SrsReportManagerUrl = v1.SrsReportManagerUrl;
            v2.SubCostCategories = v1.SubCostCategories;
            v2.SubmissionsEnabled = v1.SubmissionsEnabled;
            v2.UserDefinedCurrency1Label = v1.UserDefinedCurrency1Label;
            v2.UserDefinedCurrency2Label = v1.UserDefinedCurrency2Label;
            v2.UserDefinedDate1Label = v1.UserDefinedDate1Label;
            v2.UserDefinedDate2Label = v1.UserDefinedDate2Label;
            v2.UserDefinedString1Label = v1.UserDefinedString1Label;
            v2.UserDefinedString2Label = v1.UserDefinedString2Label;
            return v2;
        }

        public static implicit operator Company(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Company v2)
        {
            if (v2 == null) return null;

            var v1 = new Company();
            v1.CompanyId = v2.CompanyId;
            v1.CompanyName = v2.CompanyName;
            v1.Currencies = v2.Currencies;
            v1.ProjectSecurityEnabled = v2.ProjectSecurityEnabled;
            v1.ReasonCodeRequired = v2.ReasonCodeRequired;
            v1.SrsReportManagerUrl = v2.SrsReportManagerUrl;
            v1.SubCostCategories = v2.SubCostCategories;
            v1.SubmissionsEnabled = v2.SubmissionsEnabled;
            v1.UserDefinedCurrency1Label = v2.UserDefinedCurrency1Label;
            v1.UserDefinedCurrency2Label = v2.UserDefinedCurrency2Label;
            v1.UserDefinedDate1Label = v2.UserDefinedDate1Label;
            v1.UserDefinedDate2Label = v2.UserDefinedDate2Label;
            v1.UserDefinedString1Label = v2.UserDefinedString1Label;
            v1.UserDefinedString2Label = v2.UserDefinedString2Label;
            return v1;
        }

        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("Currencies")]
        public CurrencyCollection Currencies { get; set; }

        /// <summary>
        /// The three bool flags read as false when their keys are missing from the JSON.
        /// </summary>
        [JsonProperty("ProjectSecurityEnabled")]
        public bool ProjectSecurityEnabled { get; set; }

        [JsonProperty("ReasonCodeRequired")]
        public bool ReasonCodeRequired { get; set; }

        /// <summary>
        /// Json.NET reads a Uri from a JSON string and writes it back as a string; a missing key
        /// leaves it null.
        /// </summary>
        [JsonProperty("SrsReportManagerUrl")]
        public Uri SrsReportManagerUrl { get; set; }

        [JsonProperty("SubCostCategories")]
        public SubCostCategoryCollection SubCostCategories { get; set; }

        [JsonProperty("SubmissionsEnabled")]
        public bool SubmissionsEnabled { get; set; }

        /// <summary>
        /// The six Label strings come in pairs for currency, date and string, and both operators
        /// copy them unchanged.
        /// </summary>
        [JsonProperty("UserDefinedCurrency1Label")]
        public string UserDefinedCurrency1Label { get; set; }

        [JsonProperty("UserDefinedCurrency2Label")]
        public string UserDefinedCurrency2Label { get; set; }

        [JsonProperty("UserDefinedDate1Label")]
        public string UserDefinedDate1Label { get; set; }

        [JsonProperty("UserDefinedDate2Label")]
        public string UserDefinedDate2Label { get; set; }

        [JsonProperty("UserDefinedString1Label")]
        public string UserDefinedString1Label { get; set; }

        [JsonProperty("UserDefinedString2Label")]
        public string UserDefinedString2Label { get; set; }
    }
}
