<%@ Page Language="C#" Inherits="ZENDATO.Manager.CommonClass.BasePageForm" %>
<html>
<head>
    <title>数据表单</title>
    <script type="text/javascript">
        function myCheck() {
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Lbl_Title" runat="server" />
        <ZENDATO:MyForm ID="myForm" runat="server" />
        <asp:Button ID="Btn_Save" runat="server" Text=" 保 存 " />
        <asp:Button ID="Btn_SaveContinue" runat="server" Text="保存并继续添加" />
    </form>
</body>
</html>
