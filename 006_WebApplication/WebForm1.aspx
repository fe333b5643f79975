<%@ Page Language="C#" Inherits="WebApplication.WebForm1" %>
<html>
<head><title>WebForm1</title></head>
<body>
<form id="Form1" runat="server">
  <p><asp:Label id="TitoloLabel" runat="server" /></p>
  <p><asp:Label id="Label1" runat="server" /> <asp:TextBox id="NomeTextBox" runat="server" /></p>
  <p><asp:Label id="Label2" runat="server" /> <asp:TextBox id="PwdTextBox" runat="server" /></p>
  <p><asp:Button id="InviaButton" runat="server" OnClick="InviaButton_Click" />
     <asp:Button id="TransferButton" runat="server" OnClick="TransferButton_Click" /></p>
  <p><asp:Label id="NomeLabel" runat="server" /></p>
  <p><asp:Label id="Avviso" runat="server" /></p>
</form>
</body>
</html>
