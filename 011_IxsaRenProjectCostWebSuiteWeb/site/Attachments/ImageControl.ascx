<%@ Control Language="C#" ClassName="ImageControlView" Inherits="ASP.attachments_imagecontrol_ascx" %>
