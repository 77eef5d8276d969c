/*
 * Attachment filter options, which StringEnumConverter serializes as member names rather than
 * numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AttachmentTypes
    {
        All,
        AllowListed,
        DenyListed
    }

}
