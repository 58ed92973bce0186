<%@ Page Language="C#" Inherits="ZENDATO.Manage.Test.pager" %>
<html>
<head><title>翻页控件</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Lbl_Title" runat="server" Text="新闻列表" />
        标题：<ZENDATO:MyTextBox ID="Txt_Title" runat="server" />
        <asp:Button ID="Btn_Search" runat="server" Text="查询" OnClick="Btn_Search_Click" />
        <asp:GridView ID="GV" runat="server" />
        <ZENDATO:QuickPager ID="Pager1" runat="server" OnPageChanged="Pager1_PageChanged" OnGridBinded="Pager1_GridBinded" />
        <asp:Button ID="Btn_Add" runat="server" Text="添加后" OnClick="Btn_Add_Click" />
        <asp:Button ID="Btn_Mod" runat="server" Text="修改后" OnClick="Btn_Mod_Click" />
        <asp:Button ID="Btn_Del" runat="server" Text="删除后" OnClick="Btn_Del_Click" />
    </form>
</body>
</html>
