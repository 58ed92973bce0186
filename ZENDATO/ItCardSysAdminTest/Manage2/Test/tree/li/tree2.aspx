<%@ Page Language="C#" Inherits="ZENDATO.Manage.Test.tree.tree2" %>
<html>
<head><title>树形列表</title></head>
<body>
    <form id="form1" runat="server">
        <asp:DropDownList ID="Lst" runat="server" DataTextField="NoteTitle" DataValueField="NoteID" />
    </form>
</body>
</html>
