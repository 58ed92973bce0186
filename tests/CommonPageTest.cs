/*
 * Exercises the generic list and form pages end to end. Each test logs in through its own Browser,
 * writes or reads rows directly through DataAccessLibrary, and checks both the returned HTML and
 * the stored data. The list test covers a bad module id, the first page, a search containing an
 * apostrophe, a pager postback and a search for a backslash. The form test covers a bad record id,
 * an add, then a failed and a successful modify. The tests share one database, which is why the
 * assembly attribute makes them run one at a time.
 */
using Xunit;
using ZENDATO.Data;

namespace ZENDATO.Tests
{
    /// <summary>
    /// 通用的列表页面和表单页面
    /// </summary>
    public class CommonPageTest
    {
        private Browser browser = new Browser();
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        public CommonPageTest()
        {
            // xUnit creates a new instance for each test, so every test starts with its own login
            // session.
            browser.Logon("admin", "admin123");
        }

        [Fact]
        public void DataListSearchesAndPages()
        {
            Assert.Contains("模块参数不正确！", browser.Get("Manage2/CommonPage/DataList1.aspx?fid=abc"));

            // Adds 12 rows whose title holds an apostrophe. Eleven have content 乙, and row 12 has
            // a path with one backslash, which takes two backslashes in the SQL literal and four
            // in the C# literal.
            dal.ExecuteNonQuery("insert into News_NewsInfo (Title, Content) select '列表''甲', if(seq = 12, 'C:\\\\丙', '乙') from seq_1_to_12");
            string html = browser.Get("Manage2/CommonPage/DataList1.aspx?fid=1");
            Assert.Contains("<span id=\"Lbl_Title\">新闻列表</span>", html);
            // The first page must list IDs 1 to 10, so the table has to start empty and the
            // module's page size must be 10.
            Assert.Equal("1,2,3,4,5,6,7,8,9,10", browser.RowIDs());

            // The search matches 11 rows, which at 10 per page makes 2 pages. The apostrophe in
            // the title checks that the doubled quote still matches.
            Assert.Contains("共11条记录 第1/2页", browser.Click("Btn_Search", "myFind$Txt_Title", "列表'甲", "myFind$Txt_Content", "乙"));
            // Posts the way a pager link does: __EVENTTARGET names the pager and __EVENTARGUMENT
            // asks for page 2, which holds the one remaining row.
            Assert.Contains("共11条记录 第2/2页", browser.Click(null, "__EVENTTARGET", "myPager", "__EVENTARGUMENT", "2"));
            Assert.Equal(1, browser.RowIDs().Split(',').Length);
            // A lone backslash must match only row 12, which means MyFind's escaping turns it into
            // a literal backslash in the like pattern.
            Assert.Contains("共1条记录 第1/1页", browser.Click("Btn_Search", "myFind$Txt_Title", "", "myFind$Txt_Content", @"C:\"));
        }

        [Fact]
        public void DataFormAddsThenModifies()
        {
            Assert.Contains("记录ID不正确！", browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=x&k=2"));

            browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=0&k=1");
            // Hits 9 together with the title identifies the added row in the next query.
            Assert.Contains("alert('保存数据成功！')", browser.Click("Btn_Save", "myForm$Txt_Title", "表单增加", "myForm$Txt_Hits", "9"));
            string id = dal.ExecuteString("select NewsID from News_NewsInfo where Title = '表单增加' and Hits = 9");

            string html = browser.Get("Manage2/CommonPage/DataForm1.aspx?fid=1&id=" + id + "&k=2");
            Assert.Contains("value=\"表单增加\"", html);
            Assert.DoesNotContain("Btn_SaveContinue", html);
            // Hits abc is rejected by the database, and the next assertion checks that the title
            // was left unchanged.
            Assert.Contains("alert('保存数据失败：", browser.Click("Btn_Save", "myForm$Txt_Title", "表单修改", "myForm$Txt_Hits", "abc"));
            Assert.Equal("表单增加", dal.ExecuteString("select Title from News_NewsInfo where NewsID = " + id));
            Assert.Contains("alert('保存数据成功！')", browser.Click("Btn_Save", "myForm$Txt_Title", "表单修改", "myForm$Txt_Hits", "10"));
            Assert.Equal(new string[] { "表单修改", "10" }, dal.ExecuteStringsBySingleRow("select Title, Hits from News_NewsInfo where NewsID = " + id));
            // Exactly one row starting with 表单 shows that the modify updated the added row rather
            // than inserting another.
            Assert.Equal("1", dal.ExecuteString("select count(*) from News_NewsInfo where Title like '表单%'"));
        }
    }
}
