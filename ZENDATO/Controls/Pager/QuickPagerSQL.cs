using System;
using System.Web.UI;

namespace ZENDATO.Controls.Pager
{
    /// <summary>
    /// 翻页的SQL语句生成类（QuickPagerSQL）
    /// </summary>
    public class QuickPagerSQL
    {
        /// <summary>
        /// 所在的页面
        /// </summary>
        public Page Page;

        /// <summary>
        /// 要查询的数据表名
        /// </summary>
        public string TableName = "";

        /// <summary>
        /// 要查询的字段
        /// </summary>
        public string TableShowColumns = "*";

        /// <summary>
        /// 要查询的表的主键
        /// </summary>
        public string TableIDColumn = "";

        /// <summary>
        /// 要查询的表的排序字段
        /// </summary>
        public string TableOrderByColumns = "";

        /// <summary>
        /// 查询条件，不带 where，"" 表示全部记录
        /// </summary>
        public string TableQuery = "";

        /// <summary>
        /// 页容量
        /// </summary>
        public int PageSize = 20;

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount;

        /// <summary>
        /// SQL语句的生成形式
        /// </summary>
        public PagerSQLKind SetPagerSQLKind = PagerSQLKind.TopSqlClass;

        /// <summary>
        /// 页码之前和之后的SQL语句
        /// </summary>
        private string sqlBefore;
        private string sqlAfter;

        /// <summary>
        /// 生成和页码无关的SQL语句部分
        /// </summary>
        public void CreateSQL()
        {
            // An empty TableQuery means all records.
            string where = TableQuery.Length > 0 ? " where " + TableQuery : "";
            // The page's IDs are picked with limit offset,count inside a derived table t, because
            // MySQL-style servers reject LIMIT directly in an IN subquery. TableOrderByColumns
            // must not be empty.
            sqlBefore = "select " + TableShowColumns + " from " + TableName + " where " + TableIDColumn + " in (select " + TableIDColumn
                + " from (select " + TableIDColumn + " from " + TableName + where + " order by " + TableOrderByColumns + " limit ";
            // IN does not keep order, so the outer query sorts again.
            sqlAfter = ") as t) order by " + TableOrderByColumns;
        }

        /// <summary>
        /// 取第几页（从 1 开始）的SQL语句
        /// </summary>
        public string GetSQLByPageIndex(int PageIndex)
        {
            // Page 3 with PageSize 20 gives "limit 40,20".
            return sqlBefore + (PageIndex - 1) * PageSize + "," + PageSize + sqlAfter;
        }

        /// <summary>
        /// 按记录数和页容量计算总页数
        /// </summary>
        public int ComputePageCount(int RecordCount, int PageSize)
        {
            // Rounds up: 41 records at 20 per page give 3 pages, and 0 records give 0. PageSize
            // must not be zero.
            PageCount = (RecordCount + PageSize - 1) / PageSize;
            return PageCount;
        }
    }
}
