<%@ Page Language="C#" AutoEventWireup="true" Inherits="IxsaRen.ProjectCost.WebSuite.Web.Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>Project Cost Web Suite</title>
</head>
<body>
    <!-- The client (007) reads LoginUserId from its InitParams. -->
    <object data="data:application/x-silverlight-2," type="application/x-silverlight-2" width="100%" height="100%">
        <param name="source" value="ClientBin/IxsaRen.ProjectCost.WebSuite.Client.xap" />
        <param name="initParams" value="<%= InitParams %>" />
        <param name="minRuntimeVersion" value="5.0.61118.0" />
    </object>
</body>
</html>
