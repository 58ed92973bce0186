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
            Assert.EndsWith("DataList1.aspx?fid=1", browser.Url);
            Assert.Contains("新闻列表", browser.Html);
        }

        [Fact]
        public void UserWithoutFunctionRefusedUntilRoleChanges()
        {
            Assert.Contains("李四，您已登录。", browser.Logon("guest", "guest123"));
            Assert.Contains("您没有使用本模块的权限！", browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=0&k=1"));

            dal.ExecuteNonQuery("update Role_Role set FunctionIDs = '2,1' where RoleID = 2");
            dal.ExecuteNonQuery("update Role_RoleVersion set Version = '2'");
            Assert.Contains("myForm$Txt_Title", browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=0&k=1"));
        }

        [Fact]
        public void UserCookieKeptWithoutSession()
        {
            browser.Cookies.Add(new Cookie("sysUserID", "1", "/", "localhost"));
            Assert.Contains("新闻列表", browser.Get("Manage2/CommonPage/DataList1.aspx?fid=1"));
        }
    }
}
