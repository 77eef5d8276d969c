<%@ Control Language="C#" ClassName="ErrorControlView" Inherits="ASP.attachments_errorcontrol_ascx" %>
