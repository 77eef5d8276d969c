<%@ Control Language="C#" ClassName="ObjectControlView" Inherits="ASP.attachments_objectcontrol_ascx" %>
