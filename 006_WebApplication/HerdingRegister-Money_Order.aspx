<%@ Page Language="C#" Inherits="WebApplication.frmHerdingRegisterMoney_order" %>
<html>
<head><title>Money order</title></head>
<body>
<form id="Form1" runat="server">
  <h2>Payment by money order</h2>
  <asp:HiddenField id="txtEventID" runat="server" />
  <asp:HiddenField id="txtcountry" runat="server" />
  <asp:HiddenField id="txtAmt" runat="server" />
  <asp:HiddenField id="txtConfNum" runat="server" />
  <asp:HiddenField id="txtPmt" runat="server" />
  <p>Confirmation number: <%= txtConfNum.Value %>, amount due: <%= txtAmt.Value %></p>
  <p>Name: <asp:Label id="txtfullname" runat="server" /></p>
  <p>Address: <asp:Label id="txtaddress" runat="server" /> <asp:Label id="txtaddress2" runat="server" /></p>
  <p>City: <asp:Label id="txtcity" runat="server" /> <asp:Label id="txtState" runat="server" /> <asp:Label id="txtzip" runat="server" /> <asp:Label id="CountryLabel" runat="server" /></p>
  <p>Phone: <asp:Label id="txtphone" runat="server" /></p>
  <p>Email: <asp:Label id="txtemail" runat="server" /></p>
  <p>Dog: <asp:Label id="txtdogname" runat="server" />, <asp:Label id="txtdogage" runat="server" />, <asp:Label id="txtdogbreed" runat="server" /></p>
  <p><asp:Button id="btnSubmit" runat="server" Text="Pay by money order" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
