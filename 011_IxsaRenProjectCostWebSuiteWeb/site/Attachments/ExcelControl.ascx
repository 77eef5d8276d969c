<%@ Control Language="C#" ClassName="ExcelControlView" Inherits="ASP.attachments_excelcontrol_ascx" %>
