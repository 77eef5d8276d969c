/*
 * Holds settings sent with a login result: attachment types and size limit, switches that disable
 * time or expense, and the password rules.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SystemSettings
    {
        /// <summary>
        /// This array and BlockedFileTypesOverride stay null, not empty, when their keys are
        /// missing from the JSON.
        /// </summary>
        [JsonProperty("attachmentTypeList")]
        public string[] AttachmentTypeList { get; set; }

        [JsonProperty("attachmentTypes")]
        public AttachmentTypes AttachmentTypes { get; set; }

        [JsonProperty("blockedFileTypesOverride")]
        public string[] BlockedFileTypesOverride { get; set; }

        /// <summary>
        /// Both disable flags default to false when their keys are absent.
        /// </summary>
        [JsonProperty("disableExpense")]
        public bool DisableExpense { get; set; }

        [JsonProperty("disableTime")]
        public bool DisableTime { get; set; }

        [JsonProperty("maxAttachmentSize")]
        public int MaxAttachmentSize { get; set; }

        [JsonProperty("passwordRequirements")]
        public PasswordRequirements PasswordRequirements { get; set; }

        [JsonProperty("standardSalesOrderComments")]
        public bool StandardSalesOrderComments { get; set; }
    }
}
