<%@ Page Language="C#" Inherits="WebApplication.WebForm2" %>
<html>
<head><title>WebForm2</title></head>
<body>
<form id="Form1" runat="server">
  <p><asp:Label id="txtTitle" runat="server" /></p>
</form>
</body>
</html>
