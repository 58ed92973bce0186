/*
 * Drives the tree2 and daltest pages through a Browser and checks the returned HTML, then reads
 * the database through a DALFactory data access object to confirm what each button changed. The
 * daltest clicks must stay in this order, because each step relies on the rows left by the step
 * before it.
 */
using Xunit;
using ZENDATO.Data;

namespace ZENDATO.Tests
{
    /// <summary>
    /// tree2 和 daltest 页面
    /// </summary>
    public class DalPagesTest
    {
        private Browser browser = new Browser();
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        [Fact]
        public void Tree2ListsTreeInOrder()
        {
            string html = browser.Get("Manage2/Test/tree/li/tree2.aspx");
            // The pattern needs the three options to follow each other directly, each one indented
            // by one more full-width space, so a change in order or depth fails it.
            Assert.Matches("公司</option>\\s*<option value=\"2\">　技术部</option>\\s*<option value=\"3\">　　开发组", html);
        }

        [Fact]
        public void DaltestButtons()
        {
            browser.Get("Test/daltest.aspx");
            Assert.Matches("^\\d+<BR>1<BR>\\d+<BR>1<html>", browser.Click("Btn_Add"));
            // One Btn_Add click is expected to leave exactly two rows with this content.
            Assert.Equal("2", dal.ExecuteString("select count(*) from News_NewsInfo where Content = '嘻嘻哈哈'"));

            Assert.DoesNotContain("alert(", browser.Click("Btn_Del"));
            // A second Btn_Del click no longer finds its row, and the page reports this through an
            // alert.
            Assert.Contains("alert('没有正确删除这条数据，请与管理员联系！')", browser.Click("Btn_Del"));

            Assert.DoesNotContain("alert(", browser.Click("Btn_DelMore"));
            // This row makes the next Btn_DelMore fail, and the check on NewsID 13 afterwards
            // shows that the whole delete was undone.
            dal.ExecuteNonQuery("insert into News_NewsInfo (NewsID, Title) values (13, '回滚')");
            Assert.Contains("alert(", browser.Click("Btn_DelMore"));
            Assert.Equal("回滚", dal.ExecuteString("select Title from News_NewsInfo where NewsID = 13"));

            Assert.StartsWith("<BR>1<BR>1<html>", browser.Click("Btn_Update"));
            // ExecuteStringsByColumns gives the first column of each row in row order.
            Assert.Equal(new string[] { "后来修改了", "储存过程的标题有修改了————" }, dal.ExecuteStringsByColumns("select Title from News_NewsInfo where NewsID in (21, 25) order by NewsID"));
        }
    }
}
