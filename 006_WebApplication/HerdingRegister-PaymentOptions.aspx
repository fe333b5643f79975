<%@ Page Language="C#" Inherits="WebApplication.frmHerdingRegisterPaymentOptions" %>
<html>
<head><title>Payment</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label id="HeadingMsg" runat="server" /></h2>
  <p><asp:Label id="msg" runat="server" /></p>
  <p>Event date: <asp:Label id="txtEventDate" runat="server" /></p>
  <p>Confirmation number: <%= cConfNum.Value %></p>
  <p>Cost: <%= cAmt.Value %></p>
  <asp:HiddenField id="cfullname" runat="server" />
  <asp:HiddenField id="cState" runat="server" />
  <asp:HiddenField id="caddress" runat="server" />
  <asp:HiddenField id="caddress2" runat="server" />
  <asp:HiddenField id="ccity" runat="server" />
  <asp:HiddenField id="czip" runat="server" />
  <asp:HiddenField id="ccountry" runat="server" />
  <asp:HiddenField id="cEventID" runat="server" />
  <asp:HiddenField id="cphone" runat="server" />
  <asp:HiddenField id="cemail" runat="server" />
  <asp:HiddenField id="cdogname" runat="server" />
  <asp:HiddenField id="cdogage" runat="server" />
  <asp:HiddenField id="cdogbreed" runat="server" />
  <asp:HiddenField id="cAmt" runat="server" />
  <asp:HiddenField id="cConfNum" runat="server" />
  <p><asp:ImageButton id="Paypal" runat="server" AlternateText="PayPal" OnClick="Paypal_ServerClick" /></p>
  <p><asp:ImageButton id="btnSubmit" runat="server" AlternateText="Money order" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
