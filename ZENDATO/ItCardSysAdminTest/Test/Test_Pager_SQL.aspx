<%@ Page Language="C#" Inherits="ZENDATO.Manage.Test.Pager_SQL" %>
<html>
<head><title>翻页SQL语句</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Btn_Satart" runat="server" Text="生成SQL语句" OnClick="Btn_Satart_Click" />
        <asp:Button ID="Btn_Data" runat="server" Text="提取数据" OnClick="Btn_Data_Click" />
        <asp:Button ID="Btn_Proc" runat="server" Text="储存过程" OnClick="Btn_Proc_Click" />
        <asp:GridView ID="GV" runat="server" />
    </form>
</body>
</html>
