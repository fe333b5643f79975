<%@ Page Language="C#" Inherits="WebApplication.frmHerdingRegister" %>
<%@ Register TagPrefix="cyTix" Namespace="cyleTix.Web.UI.WebControls" Assembly="cyleTix" %>
<html>
<head><title>Registration</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label id="HeadingMsg" runat="server" /></h2>
  <p><asp:Label id="msg" runat="server" /></p>
  <asp:HiddenField id="txtEventID" runat="server" />
  <asp:HiddenField id="txtcountry" runat="server" />
  <p>Name: <cyTix:wmTextBox id="txtfullname" runat="server" AllowBlank="false" FriendlyName="Name" /></p>
  <p>Address: <cyTix:wmTextBox id="txtaddress" runat="server" AllowBlank="false" FriendlyName="Address" /></p>
  <p><asp:TextBox id="txtaddress2" runat="server" /></p>
  <p>City: <cyTix:wmTextBox id="txtcity" runat="server" AllowBlank="false" FriendlyName="City" /></p>
  <p>State: <cyTix:wmTextBox id="txtState" runat="server" AllowBlank="false" FriendlyName="State" /></p>
  <p>Zip: <cyTix:wmTextBox id="txtzip" runat="server" AllowBlank="false" FriendlyName="Zip" /></p>
  <p>Country: <asp:Label id="CountryLabel" runat="server" /></p>
  <p>Phone: <cyTix:wmTextBox id="txtphone" runat="server" AllowBlank="false" FriendlyName="Phone" /></p>
  <p>Email: <cyTix:wmTextBox id="txtemail" runat="server" AllowBlank="false" FriendlyName="Email" /></p>
  <p>Dog's name: <cyTix:wmTextBox id="txtdogname" runat="server" AllowBlank="false" FriendlyName="Dog's Name" /></p>
  <p>Dog's age: <cyTix:IntegerTextBox id="txtdogage" runat="server" AllowBlank="false" FriendlyName="Dog's Age" /></p>
  <p>Dog's breed: <cyTix:wmTextBox id="txtdogbreed" runat="server" AllowBlank="false" FriendlyName="Dog's Breed" /></p>
  <p><asp:Button id="btnSubmit" runat="server" Text="Continue" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
