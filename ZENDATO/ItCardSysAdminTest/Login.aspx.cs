/*
 * Handles the login button. It checks the typed user code and password through UserManage, then
 * shows an error, redirects to the ReturnUrl from the query string, or greets the user by name
 * when there is no usable ReturnUrl.
 */
using System;
using System.Web.UI.WebControls;
using Nature.User;

namespace ZENDATO.Manage
{
    /// <summary>
    /// 用户登录页面，登录后返回本站的 ReturnUrl
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected TextBox Txt_UserCode;
        protected TextBox Txt_PassWord;
        protected Button Btn_Logon;
        protected Label Lbl_Message;

        protected void Btn_Logon_Click(object sender, EventArgs e)
        {
            UserManage userManage = new UserManage();
            // Only a path starting with a single / is followed. Browsers read //host/x and
            // /\host/x as addresses on another host, so these fall through to the greeting, as
            // does a missing ReturnUrl.
            string returnUrl = Request.QueryString["ReturnUrl"];
            // A null result from Logon counts as failure; on success UserInfo supplies the name
            // for the greeting.
            if (userManage.Logon(Txt_UserCode.Text, Txt_PassWord.Text) == null)
                Lbl_Message.Text = "用户名或密码不正确！";
            else if (returnUrl != null && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\"))
                Response.Redirect(returnUrl);
            else
                Lbl_Message.Text = userManage.UserInfo.PersonName + "，您已登录。";
        }
    }
}
