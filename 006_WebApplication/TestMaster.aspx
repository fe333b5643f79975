<%@ Page Language="C#" %>
<html>
<head><title>Example Kennel Club</title></head>
<body>
  <h2>Example Kennel Club</h2>
  <p><a href="Events.aspx">Upcoming events</a></p>
</body>
</html>
