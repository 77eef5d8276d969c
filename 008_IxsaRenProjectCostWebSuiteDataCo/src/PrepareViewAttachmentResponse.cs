namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    /// <summary>
    /// This is used during the Open transaction CRUD operations. It communicates back to the client where
    /// the file is on the server temporarily, so it can then be downloaded through a second request. This
    /// process prevents the need to send the attachment as part of the payload, which would be very inefficient.
    /// </summary>
    /// <remarks>
    /// This object is a simple response because it is the same for both add and modify requests.
    /// </remarks>
    public class PrepareViewAttachmentResponse
    {
        /// <summary>
        /// A parameterless constructor lets the JSON serializer create the object and then set
        /// Context.
        /// </summary>
        public PrepareViewAttachmentResponse()
        {
        }

        /// <summary>
        /// Holds the key the client sends back in its second request to download the prepared file.
        /// </summary>
        public string Context { get; set; }
    }
}
