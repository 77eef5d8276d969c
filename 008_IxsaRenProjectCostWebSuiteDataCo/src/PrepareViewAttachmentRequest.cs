using System.Collections.Generic;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    /// <summary>
    /// Represents the preparation of an attachment for viewing. The data service will send back the
    /// attachment on the server side and return the "Attachment Context" ID, which can be used to
    /// access the file on the client side using a standard HTTP GET request to the data service.
    /// </summary>
    public class PrepareViewAttachmentRequest : Request
    {
        /// <summary>
        /// Lookup from file extension to MIME type. Keys include the leading dot and match
        /// regardless of case, so ".PDF" and ".pdf" both give "application/pdf".
        /// </summary>
        public static readonly Dictionary<string, string> AllowedMimeTypes = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { ".bmp", "image/bmp" },
            { ".gif", "image/gif" },
            { ".jpe", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".jpg", "image/jpeg" },
            { ".pdf", "application/pdf" },
            { ".png", "image/png" },
            { ".tif", "image/tiff" },
            { ".tiff", "image/tiff" },
            { ".txt", "text/plain" },
            { ".xls", "application/vnd.ms-excel" },
            { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" }
         };

        /// <summary>
        /// Together with TransactionNumber, this identifies the attachment to prepare.
        /// </summary>
        public int AttachmentNumber { get; set; }

        public int TransactionNumber { get; set; }

        /// <summary>
        /// Builds an indented, newline-separated listing of the request fields, one per line, for
        /// text output.
        /// </summary>
        public override string ToString()
        {
            return
            string.Format("  AttachmentNumber: {0}\n" +
                          "  TransactionNumber: {1}\n",
                          AttachmentNumber,
                          TransactionNumber);
        }
    }
}
