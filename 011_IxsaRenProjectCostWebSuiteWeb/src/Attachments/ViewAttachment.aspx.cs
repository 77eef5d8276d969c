using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace IxsaRen.ProjectCost.WebSuite.Web.Attachments
{
    /// <summary>
    /// ~/Attachments/ViewAttachment.aspx?Context=&lt;id&gt;: the attachment kept under the context id
    /// (PrepareViewAttachment) in the fragment for its type, or ErrorControl with the error.
    /// </summary>
    public class ViewAttachment : Page
    {
        protected PlaceHolder attachmentContainer;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The fragments are made from their compiled types: the .ascx mappings make subclasses in another
            // assembly, where the string resource the fragments read is not found.
            var contextId = Request.QueryString["Context"];
            try
            {
                var found = GetAttachment.FindAsync(contextId).GetAwaiter().GetResult();
                var fileType = found.Attachment.FileType.ToLowerInvariant();
                if (found.MimeType.StartsWith("image/"))
                {
                    var image = (ImageControl)LoadControl(typeof(ASP.attachments_imagecontrol_ascx), null);
                    image.ContextId = contextId;
                    attachmentContainer.Controls.Add(image);
                }
                else if (fileType == "txt")
                {
                    var text = (TextControl)LoadControl(typeof(ASP.attachments_textcontrol_ascx), null);
                    text.ContextId = contextId;
                    attachmentContainer.Controls.Add(text);
                }
                else if (fileType == "xls" || fileType == "xlsx")
                {
                    var excel = (ExcelControl)LoadControl(typeof(ASP.attachments_excelcontrol_ascx), null);
                    excel.ShowWorkbook(GetAttachment.ReadAsync(found.Request, found.Context).GetAwaiter().GetResult());
                    attachmentContainer.Controls.Add(excel);
                }
                else
                {
                    var item = (ObjectControl)LoadControl(typeof(ASP.attachments_objectcontrol_ascx), null);
                    item.AttachmentName = HttpUtility.UrlPathEncode(found.Attachment.Name + "." + found.Attachment.FileType);
                    item.ContextId = contextId;
                    attachmentContainer.Controls.Add(item);
                }
            }
            catch (Exception exception)
            {
                var error = (ErrorControl)LoadControl(typeof(ASP.attachments_errorcontrol_ascx), null);
                // A failed database login reads as the SOAP attachment reads answer it.
                error.Message = exception is LoginFailedException ? "Database connection failed" : exception.Message;
                attachmentContainer.Controls.Add(error);
            }
        }
    }
}
