/*
 * Returns the available reason codes as a ReasonCodeCollection under the key reasonCodes.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetReasonCodesResponse
    {
        [JsonProperty("reasonCodes")]
        public ReasonCodeCollection ReasonCodes { get; set; }
    }
}
