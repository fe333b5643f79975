<%@ Page Language="C#" Inherits="WebApplication.frmEvents" %>
<html>
<head><title>Events</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label id="HeadingMsg" runat="server" /></h2>
  <asp:DataGrid id="EventsGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
      OnItemDataBound="Item_Bound" OnPageIndexChanged="Grid_Change" />
</form>
</body>
</html>
