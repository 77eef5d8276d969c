<%@ Page Language="C#" AutoEventWireup="true" Inherits="IxsaRen.ProjectCost.WebSuite.Web.Attachments.ViewAttachment" %>
<!DOCTYPE html>
<html>
<head>
    <title>Attachment</title>
</head>
<body>
    <asp:PlaceHolder ID="attachmentContainer" runat="server" />
</body>
</html>
