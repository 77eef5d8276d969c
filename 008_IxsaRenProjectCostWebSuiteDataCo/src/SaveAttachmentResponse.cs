namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    /// <summary>
    /// Response information for saving an attachment.
    /// </summary>
    public class SaveAttachmentResponse
    {
        /// <summary>
        /// Create a new <see cref="SaveAttachmentResponse"/> object.
        /// </summary>
        /// <param name="attachmentNumber">The system -generated identifier.</param>
        public SaveAttachmentResponse(int attachmentNumber)
        {
            AttachmentNumber = attachmentNumber;
        }

        /// <summary>
        /// Gets the system-generated identifier.
        /// </summary>
        public int AttachmentNumber { get; set; }
    }
}
