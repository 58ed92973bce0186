<%@ Page Language="C#" Inherits="ZENDATO.Manage.Login" %>
<html>
<head><title>用户登录</title></head>
<body>
    <form id="form1" runat="server">
        用户名：<asp:TextBox ID="Txt_UserCode" runat="server" />
        密码：<asp:TextBox ID="Txt_PassWord" runat="server" TextMode="Password" />
        <asp:Button ID="Btn_Logon" runat="server" Text="登录" OnClick="Btn_Logon_Click" />
        <asp:Label ID="Lbl_Message" runat="server" />
    </form>
</body>
</html>
