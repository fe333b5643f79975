<%@ Page Language="C#" Inherits="WebApplication.frmHerdingWithSytelio" %>
<html>
<head><title>Event</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label id="HeadingMsg" runat="server" /></h2>
  <asp:HiddenField id="txtEventID" runat="server" />
  <p>Date: <asp:Label id="txtEventDate" runat="server" /></p>
  <p>Location: <asp:Label id="txtEventLocation" runat="server" /></p>
  <p>Cost: <asp:Label id="txtEventCost" runat="server" /></p>
  <p>Start time: <asp:Label id="txtStartTime" runat="server" /></p>
  <p><asp:Button id="btnSubmit" runat="server" Text="Register" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
