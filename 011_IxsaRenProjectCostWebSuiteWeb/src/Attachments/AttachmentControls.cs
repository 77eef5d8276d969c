using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace IxsaRen.ProjectCost.WebSuite.Web.Attachments
{
    /// <summary>
    /// Code-behind of ~/Attachments/ErrorControl.ascx (001): the heading that shows the error.
    /// </summary>
    public class ErrorControl : UserControl
    {
        protected HtmlGenericControl errorMessageElement;
    }

    /// <summary>
    /// Code-behind of ~/Attachments/ExcelControl.ascx (001): the placeholder the spreadsheet goes in.
    /// </summary>
    public class ExcelControl : UserControl
    {
        protected PlaceHolder excelContainer;
    }

    /// <summary>
    /// Code-behind of ~/Attachments/ImageControl.ascx (001); ContextId is the viewer's session context id.
    /// </summary>
    public class ImageControl : UserControl
    {
        public string ContextId { get; set; }
    }

    /// <summary>
    /// Code-behind of ~/Attachments/ObjectControl.ascx (001).
    /// </summary>
    public class ObjectControl : UserControl
    {
        public string AttachmentName { get; set; }

        public string ContextId { get; set; }
    }

    /// <summary>
    /// Code-behind of ~/Attachments/TextControl.ascx (001).
    /// </summary>
    public class TextControl : UserControl
    {
        public string ContextId { get; set; }
    }
}
