<%-- 003's compiled page (ASP.userreports_userreport_aspx, built into the site's dll) at its own path. --%>
<%@ Page Language="C#" ClassName="UserReportPage" Inherits="ASP.userreports_userreport_aspx" %>
