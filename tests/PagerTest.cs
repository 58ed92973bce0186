/*
 * Tests paging on the QuickPager and Test_Pager_SQL pages, and the QuickPagerSQL builder on its
 * own. A page change is sent as a postback with __EVENTTARGET set to Pager1 and the page number in
 * __EVENTARGUMENT. RowIDs returns the IDs of the rows shown, as a comma-separated list. Rows
 * inserted from the seq_1_to_N tables give known record counts for the page arithmetic.
 */
using Xunit;
using ZENDATO.Controls.Pager;
using ZENDATO.Data;

namespace ZENDATO.Tests
{
    /// <summary>
    /// 翻页：QuickPager 和 Test_Pager_SQL 页面，QuickPagerSQL 的规则
    /// </summary>
    public class PagerTest
    {
        private Browser browser = new Browser();
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        [Fact]
        public void QuickPagerShowsPagesInOrder()
        {
            string html = browser.Get("Test/QuickPager.aspx");
            // The page size is 4, so page 1 shows IDs 1 to 4.
            Assert.Equal("1,2,3,4", browser.RowIDs());
            Assert.Contains("绑定前<BR>绑定后，用时：", html);
            // For page 1, the generated SQL printed at the end of the page uses limit 0,4, meaning
            // offset 0 and 4 rows.
            Assert.Contains("order by NewsID limit 0,4) as t) order by NewsID<html>", html);
            Assert.Contains("第1/", html);

            browser.Click(null, "__EVENTTARGET", "Pager1", "__EVENTARGUMENT", "2");
            Assert.Equal("5,6,7,8", browser.RowIDs());
        }

        [Fact]
        public void SearchKeptWhilePagingAndDeleteGoesBack()
        {
            // Inserts five rows with Hits 1 to 5, using the same single stored backslash as the
            // search text.
            dal.ExecuteNonQuery("insert into News_NewsInfo (Title, Hits) select '删除后\\\\', seq from seq_1_to_5");
            browser.Get("Test/QuickPager.aspx");
            // Five matching records at 4 per page give 2 pages, so page 2 shows just one row.
            Assert.Contains("共5条记录 第1/2页", browser.Click("Btn_Search", "Txt_Title", @"删除后\"));
            Assert.Contains("第2/2页", browser.Click(null, "__EVENTTARGET", "Pager1", "__EVENTARGUMENT", "2"));
            Assert.Equal(1, browser.RowIDs().Split(',').Length);

            dal.ExecuteNonQuery("delete from News_NewsInfo where Title like '删除后%' and Hits = 5");
            // The row on page 2 is gone, leaving 4 records and 1 page, so the pager drops back to
            // page 1 and keeps the search.
            Assert.Contains("共4条记录 第1/1页", browser.Click("Btn_Del"));
            Assert.Equal(4, browser.RowIDs().Split(',').Length);
        }

        [Fact]
        public void TestPagerSQLButtons()
        {
            browser.Get("Test/Test_Pager_SQL.aspx");
            // Page 2 starts at offset (2 - 1) * 4 = 4.
            Assert.Contains("limit 4,4", browser.Click("Btn_Satart"));
            Assert.Contains("循环10000次用时：", browser.Html);
            browser.Click("Btn_Data");
            Assert.Equal("5,6,7,8", browser.RowIDs());
            browser.Click("Btn_Proc");
            Assert.Equal("5,6,7,8", browser.RowIDs());
        }

        [Fact]
        public void OrderLastPageAndPageCount()
        {
            dal.ExecuteNonQuery("insert into News_NewsInfo (Title, Hits) select '排序', seq from seq_1_to_6");
            QuickPagerSQL pagerSQL = new QuickPagerSQL();
            pagerSQL.TableName = "News_NewsInfo";
            pagerSQL.TableShowColumns = "Hits";
            pagerSQL.TableIDColumn = "NewsID";
            pagerSQL.TableOrderByColumns = "Hits desc";
            pagerSQL.TableQuery = "Title = '排序'";
            pagerSQL.PageSize = 4;
            // CreateSQL has to run after the properties are set and before GetSQLByPageIndex.
            pagerSQL.CreateSQL();
            // With Hits desc, page 1 holds 6 to 3, and the last page holds only the remaining 2
            // and 1.
            Assert.Equal(new string[] { "6", "5", "4", "3" }, dal.ExecuteStringsByColumns(pagerSQL.GetSQLByPageIndex(1)));
            Assert.Equal(new string[] { "2", "1" }, dal.ExecuteStringsByColumns(pagerSQL.GetSQLByPageIndex(2)));
            // Six rows at 4 per page round up to 2 pages.
            Assert.Equal(2, pagerSQL.ComputePageCount(6, 4));
        }
    }
}
