/*
 * Checks logon and permission handling through the browser. Visiting a protected page without
 * logging in redirects to Login.aspx with a ReturnUrl, and a correct logon goes back there. Access
 * to a function depends on role data in the database, which can change without logging in again. A
 * sysUserID cookie lets a client with no session in only when that cookie was issued by a real
 * logon.
 */
using System;
using System.Net;
using Xunit;
using ZENDATO.Data;

namespace ZENDATO.Tests
{
    /// <summary>
    /// 登录和权限控制
    /// </summary>
    public class LogonTest
    {
        private Browser browser = new Browser();
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        [Fact]
        public void LogonReturnsToThePage()
        {
            browser.Get("Manage2/CommonPage/DataList1.aspx?fid=1");
            Assert.Contains("Login.aspx?ReturnUrl=", browser.Url);
            Assert.Contains("用户名或密码不正确！", browser.Click("Btn_Logon", "Txt_UserCode", "admin", "Txt_PassWord", "wrong"));
            browser.Click("Btn_Logon", "Txt_UserCode", "admin", "Txt_PassWord", "admin123");
            // The return keeps the original query string.
            Assert.EndsWith("DataList1.aspx?fid=1", browser.Url);
            Assert.Contains("新闻列表", browser.Html);

            browser.Get("Login.aspx?ReturnUrl=http://example.invalid/");
            // When ReturnUrl points to another host, the test expects the login page's logged-in
            // greeting instead of a redirect.
            Assert.Contains("张三，您已登录。", browser.Click("Btn_Logon", "Txt_UserCode", "admin", "Txt_PassWord", "admin123"));
        }

        [Fact]
        public void UserWithoutFunctionRefusedUntilRoleChanges()
        {
            // The SQL text holds two backslashes, which the database's string escaping stores as
            // one, so the password matches the verbatim string used below.
            dal.ExecuteNonQuery("update Person_User_Info set UserPassword = 'guest\\\\123' where UserID = 2");
            dal.ExecuteNonQuery("insert into Role_RoleUser values (2, 99)");
            Assert.Contains("李四，您已登录。", browser.Logon("guest", @"guest\123"));
            Assert.Contains("您没有使用本模块的权限！", browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=0&k=1"));

            dal.ExecuteNonQuery("update Role_Role set FunctionIDs = '2,1' where RoleID = 2");
            dal.ExecuteNonQuery("update Role_RoleVersion set Version = '2'");
            // After role 2's FunctionIDs include 1 and the role version changes, the same session
            // reaches the form without logging in again.
            Assert.Contains("myForm$Txt_Title", browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=0&k=1"));
        }

        [Fact]
        public void UserCookieKeptWithoutSession()
        {
            Browser noSession = new Browser();
            // A hand-made cookie carrying only the user id is rejected.
            noSession.Cookies.Add(new Cookie("sysUserID", "1", "/", "localhost"));
            noSession.Get("Manage2/CommonPage/DataList1.aspx?fid=1");
            Assert.Contains("Login.aspx?ReturnUrl=", noSession.Url);

            browser.Logon("admin", "admin123");
            noSession = new Browser();
            // The cookie issued by a real logon is copied into a fresh client with no session, and
            // that client gets in.
            noSession.Cookies.Add(browser.Cookies.GetCookies(new Uri(Browser.Site))["sysUserID"]);
            Assert.Contains("新闻列表", noSession.Get("Manage2/CommonPage/DataList1.aspx?fid=1"));
        }
    }
}
