/*
 * Identifies an attachment to prepare for viewing by company, user, transaction and attachment
 * number, and holds a static table mapping file extensions to MIME types.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PrepareViewAttachmentRequest
    {
        /// <summary>
        /// Keys include the leading dot and compare case-insensitively, so ".PDF" finds
        /// application/pdf. Several keys share one type: .jpe, .jpeg and .jpg all map to
        /// image/jpeg.
        /// </summary>
        public static readonly Dictionary<string, string> AllowedMimeTypes =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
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
                { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"}
            };

        [JsonProperty("attachmentNumber")]
        public int AttachmentNumber { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// Lists only the two numbers, each indented two spaces and ended with a newline; the
        /// company and user IDs are left out.
        /// </summary>
        public override string ToString()
        {
            return $"  AttachmentNumber: {this.AttachmentNumber}\n  TransactionNumber: {this.TransactionNumber}\n";
        }
    }
}
