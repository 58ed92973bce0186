/*
 * A benchmark page for QuickPagerSQL on its own, without a pager control. Every request configures
 * a new generator for News_NewsInfo with a page size of 4, and each button times a loop with
 * TickCount and writes the milliseconds into the response. One button times SQL generation alone,
 * one times generating and running the page-2 query, and one times running Proc_PagerSQLTopTest
 * and then binding its result to the grid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Data;
using ZENDATO.Controls.Pager;

namespace ZENDATO.Manage.Test
{
public class Pager_SQL : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button Btn_Satart;
    protected System.Web.UI.WebControls.Button Btn_Data;
    protected System.Web.UI.WebControls.Button Btn_Proc;
    protected System.Web.UI.WebControls.GridView GV;

    QuickPagerSQL PagerSQL = new QuickPagerSQL();

    /// <summary>
    /// Runs on every request, postbacks included, because PagerSQL is a field created anew with
    /// each page instance and the click handlers below need it configured.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
        //如果翻页控件类别设定为：直接使用SQL语句完整版的类别时：

        // 要查询的数据表名
        PagerSQL.TableName = "News_NewsInfo";

        // 要查询的字段
        PagerSQL.TableShowColumns = "*";

        // 要查询的表的主键
        PagerSQL.TableIDColumn = "NewsID";

        // 要查询的表的排序代码字段
        // 如果是多个排序
        // 例如先按部门排序，再按职位排序    
        PagerSQL.TableOrderByColumns = "NewsID";

        // 设定查询条件
        PagerSQL.TableQuery = "";

        // 设定页容量 大小 - 每一页的数据量
        PagerSQL.PageSize = 4;

        // 设定页面数 - 要显示多少页
        PagerSQL.PageCount = 100;

        //  计算总页面数 - 前面三个数据确定后就可以得出总页面数
        //  要显示多少页   - 要显示总记录的数量
        //                 Pager1.PageCount,Pager1.PageSize   
        PagerSQL.ComputePageCount(PagerSQL.PageCount, PagerSQL.PageSize);
    }
    /// <summary>
    /// Generates the SQL once so the page-2 statement can be shown, then regenerates it 10000 times
    /// with unchanged settings, so the timing covers CreateSQL only, with no database access.
    /// </summary>
    protected void Btn_Satart_Click(object sender, EventArgs e)
    {
        // 设定页面的sql语句生成形式 ，OffsetSqlClass第二种分页增加速度OFFSET 分页方法 为了支持 GridView 的默认翻页功能 TopSqlClass第三种分页增加速度连接排序代码ID 法
        // TopSqlClass 如果数据的项数 等于 小于 页容量，用 连接排序代码ID分页法
        PagerSQL.SetPagerSQLKind = PagerSQLKind.TopSqlClass;

        // 生成 满足查询条件的 SQL查询语句
        PagerSQL.CreateSQL();

        // 输出第二页的SQL语句给客户看情况
        Response.Write("检查生成的SQL语句：" + PagerSQL.GetSQLByPageIndex(2) + "<BR>");

        // 记录循环10000次用的时间
        int startTick = System.Environment.TickCount;
        for (int ii = 0; ii < 10000 ; ii++)
        {
            PagerSQL.CreateSQL();
        }
        int elapsed = System.Environment.TickCount - startTick;

        // 把循环10000次用的时间给客户看一下
        Response.Write("循环10000次用时：");
        Response.Write(elapsed.ToString());
        Response.Write("毫秒<BR>");


    }
    protected void Btn_Data_Click(object sender, EventArgs e)
    {
        // 设定页面的sql语句生成形式 ，OffsetSqlClass第二种分页增加速度OFFSET 分页方法 为了支持 GridView 的默认翻页功能 TopSqlClass第三种分页增加速度连接排序代码ID 法
        // TopSqlClass 如果数据的项数 等于 小于 页容量，用 连接排序代码ID分页法
        PagerSQL.SetPagerSQLKind = PagerSQLKind.TopSqlClass;

        // 创建数据库连接对象
        DataAccessLibrary dal = DALFactory.CreateDAL();

        // 记录循环1000次用的时间
        int startTick = System.Environment.TickCount;
        // Each pass sets the column list to "*," plus the counter, e.g. "*,7" on pass 7, so every
        // generated statement differs; each pass runs page 2 against the database and discards the
        // result.
        for (int ii = 0; ii < 1000; ii++)
        {
            // 第二个页面
            PagerSQL.TableShowColumns = "*," + ii.ToString();
            PagerSQL.CreateSQL();
            dal.ExecuteFillDataTable(PagerSQL.GetSQLByPageIndex(2));
        }
        int elapsed = System.Environment.TickCount - startTick;


        // After the loop the column list is still "*,999", so the grid shows page 2 with that
        // extra constant column.
        GV.DataSource = dal.ExecuteFillDataTable(PagerSQL.GetSQLByPageIndex(2));
        GV.DataBind();


        // 把循环1000次用的时间给客户看一下
        Response.Write("循环1000次用时：");
        Response.Write(elapsed.ToString());
        Response.Write("毫秒<BR>使用的SQL语句：");
        Response.Write(PagerSQL.GetSQLByPageIndex(2));

    }
    protected void Btn_Proc_Click(object sender, EventArgs e)
    {        
        // 创建数据库连接对象
        DataAccessLibrary dal = DALFactory.CreateDAL();

        // 记录循环1000次用的时间
        int startTick = System.Environment.TickCount;
        for (int ii = 0; ii < 1000; ii++)
        {
            // The procedure name is passed as the command text; the 1000 results are discarded and
            // only the elapsed time is kept.
            dal.ExecuteFillDataTable("Proc_PagerSQLTopTest");
            
        }
        int elapsed = System.Environment.TickCount - startTick;

        // 把循环1000次用的时间给客户看一下
        Response.Write("提取数据，用时：");
        Response.Write(elapsed.ToString());
        Response.Write("毫秒<BR>使用的SQL语句：");


        GV.DataSource = dal.ExecuteFillDataTable("Proc_PagerSQLTopTest");

        startTick = System.Environment.TickCount;
        // The data source is set once and bound 1000 times, so this second timing covers GridView
        // binding without any query.
        for (int ii = 0; ii < 1000; ii++)
        {
            GV.DataBind();
        }
        // elapsed is reused here; the first figure has already been written to the response before
        // it is overwritten.
        elapsed = System.Environment.TickCount - startTick;

        // 把循环1000次用的时间给客户看一下
        Response.Write("<BR>显示数据，用时：");
        Response.Write(elapsed.ToString());
        Response.Write("毫秒<BR>使用的SQL语句：");



         
      
     

    }
}
}
