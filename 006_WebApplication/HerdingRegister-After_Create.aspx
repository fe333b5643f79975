<%@ Page Language="C#" Inherits="WebApplication.frmHerdingRegisterAfter_Create" %>
<html>
<head><title>Registered</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label id="HeadingMsg" runat="server" /></h2>
  <p>Thank you, <asp:Label id="fullname" runat="server" />.</p>
  <p>Confirmation number: <asp:Label id="txtConfNum" runat="server" /></p>
  <p>Event date: <asp:Label id="txtEventDate" runat="server" /></p>
  <p><asp:Button id="btnSubmit" runat="server" Text="Done" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
