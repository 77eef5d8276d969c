using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    /// <summary>
    /// Returns the context value the client uses to view an attachment.
    /// </summary>
    public class PrepareViewAttachmentResponse
    {
        [JsonProperty("context")]
        public string Context { get; set; }
    }
}
