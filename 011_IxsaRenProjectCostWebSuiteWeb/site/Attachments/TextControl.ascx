<%@ Control Language="C#" ClassName="TextControlView" Inherits="ASP.attachments_textcontrol_ascx" %>
