<%@ WebHandler Language="C#" Class="IxsaRen.ProjectCost.WebSuite.Web.Attachments.GetAttachment" %>
