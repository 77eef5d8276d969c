using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.Web.Models;

namespace IxsaRen.ProjectCost.WebSuite.Web.Attachments
{
    /// <summary>
    /// ~/Attachments/GetAttachment.ashx?Context=&lt;id&gt; (a /&lt;name&gt; segment may follow the handler):
    /// the bytes of the attachment kept under the context id (PrepareViewAttachment), with its MIME type.
    /// </summary>
    public class GetAttachment : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var found = FindAsync(context.Request.QueryString["Context"]).GetAwaiter().GetResult();
            var data = ReadAsync(found.Request, found.Context).GetAwaiter().GetResult();
            context.Response.ContentType = found.MimeType;
            context.Response.BinaryWrite(data);
        }

        /// <summary>
        /// The kept request of a context id and the attachment it names, read under the login user kept
        /// with it; HttpException for a missing or unknown context or a type that is not allowed.
        /// </summary>
        internal static async Task<(PrepareViewAttachmentRequest Request, DataAccessContext Context, Attachment Attachment, string MimeType)> FindAsync(string contextId)
        {
            if (contextId == null)
            {
                throw new HttpException(400, "Missing Context parameter");
            }

            var kept = await SessionModel.GetAsync(contextId);
            if (!(kept?.Item2 is PrepareViewAttachmentRequest request))
            {
                throw new HttpException(404, "Unknown context");
            }

            var context = new DataAccessContext(kept.Item1, request.CompanyId, request.UserId);
            var list = await CompanyModel.GetAttachmentListAsync(new GetAttachmentListRequest { CompanyId = request.CompanyId, TransactionNumber = request.TransactionNumber, UserId = request.UserId }, context);
            var attachment = list.AttachmentList.FirstOrDefault(a => a.Number == request.AttachmentNumber);
            if (attachment == null)
            {
                throw new HttpException(404, "Attachment not found");
            }

            if (!PrepareViewAttachmentRequest.AllowedMimeTypes.TryGetValue("." + attachment.FileType, out var mimeType))
            {
                throw new HttpException(415, "File type not allowed: " + attachment.FileType);
            }

            return (request, context, attachment, mimeType);
        }

        /// <summary>The attachment's bytes, its parts read in turn from part 1 to the last.</summary>
        internal static async Task<byte[]> ReadAsync(PrepareViewAttachmentRequest request, DataAccessContext context)
        {
            using (var data = new MemoryStream())
            {
                AttachmentPart part;
                var partNumber = 0;
                do
                {
                    var response = await CompanyModel.GetAttachmentPartAsync(new GetAttachmentPartRequest { CompanyId = request.CompanyId, Number = request.AttachmentNumber, PartNumber = ++partNumber, TransactionNumber = request.TransactionNumber, UserId = request.UserId }, context);
                    if (response == null)
                    {
                        throw new HttpException(404, "Attachment part not found");
                    }

                    part = response.AttachmentPart;
                    data.Write(part.Data, 0, part.Data.Length);
                }
                while (!part.LastPart);

                return data.ToArray();
            }
        }
    }
}
