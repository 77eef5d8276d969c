using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ExcelDataReader;

namespace IxsaRen.ProjectCost.WebSuite.Web.Attachments
{
    /// <summary>
    /// Code-behind of ~/Attachments/ErrorControl.ascx (001): the heading that shows the error.
    /// </summary>
    public class ErrorControl : UserControl
    {
        protected HtmlGenericControl errorMessageElement;

        public string Message
        {
            get { return errorMessageElement.InnerText; }
            set { errorMessageElement.InnerText = value; }
        }
    }

    /// <summary>
    /// Code-behind of ~/Attachments/ExcelControl.ascx (001): the placeholder the spreadsheet goes in.
    /// </summary>
    public class ExcelControl : UserControl
    {
        protected PlaceHolder excelContainer;

        /// <summary>Puts the workbook's (xls or xlsx) first sheet into excelContainer as a table.</summary>
        public void ShowWorkbook(byte[] workbook)
        {
            using (var reader = ExcelReaderFactory.CreateReader(new MemoryStream(workbook)))
            {
                var table = new Table();
                while (reader.Read())
                {
                    var row = new TableRow();
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        row.Cells.Add(new TableCell { Text = HttpUtility.HtmlEncode(Convert.ToString(reader.GetValue(i))) });
                    }

                    table.Rows.Add(row);
                }

                excelContainer.Controls.Add(table);
            }
        }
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
