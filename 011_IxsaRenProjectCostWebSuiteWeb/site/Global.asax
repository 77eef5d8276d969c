<%@ Application Language="C#" Inherits="IxsaRen.ProjectCost.WebSuite.Web.Global" %>
