/*
 * Returns one integer under errorNumber; it reads as 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class LogClientErrorResponse
    {
        [JsonProperty("errorNumber")]
        public int ErrorNumber { get; set; }
    }
}
