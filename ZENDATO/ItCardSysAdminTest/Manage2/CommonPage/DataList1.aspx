<%@ Page Language="C#" Inherits="ZENDATO.Manage.CommonPage.DataList1" %>
<html>
<head><title>数据列表</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Lbl_Title" runat="server" />
        <ZENDATO:MyFind ID="myFind" runat="server" />
        <asp:Button ID="Btn_Search" runat="server" Text="检索" />
        <ZENDATO:MyGrid ID="myGrid" runat="server" />
        <ZENDATO:QuickPager ID="myPager" runat="server" />
    </form>
</body>
</html>
