<%@ Page Language="C#" Inherits="ZENDATO.Manage.Test.daltest" %>
<html>
<head><title>数据访问测试</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Btn_Add" runat="server" Text="添加" OnClick="Btn_Add_Click" />
        <asp:Button ID="Btn_Del" runat="server" Text="删除" OnClick="Btn_Del_Click" />
        <asp:Button ID="Btn_DataTable" runat="server" Text="读取" OnClick="Btn_DataTable_Click" />
        <asp:Button ID="Btn_DelMore" runat="server" Text="删除多条" OnClick="Btn_DelMore_Click" />
        <asp:Button ID="Btn_Update" runat="server" Text="修改" OnClick="Btn_Update_Click" />
    </form>
</body>
</html>
