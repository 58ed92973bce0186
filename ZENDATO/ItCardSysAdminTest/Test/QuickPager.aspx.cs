/*
 * A test page for the QuickPager control over a GridView. OnInit gives the pager a fresh data
 * access object, the page and the grid, and Page_Load sets the table, columns, key, order, a page
 * size of 4 and the SQL kind on the first request. The search button builds a title filter and
 * rebinds from page one. The pager's PageChanged and GridBinded handlers write a marker, the time
 * since Page_Load and the SQL for the current page into the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Data;

namespace ZENDATO.Manage.Test
{
public class pager : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label Lbl_Title;
    protected ZENDATO.Controls.MyTextBox Txt_Title;
    protected System.Web.UI.WebControls.Button Btn_Search;
    protected System.Web.UI.WebControls.GridView GV;
    protected ZENDATO.Controls.QuickPager Pager1;
    protected System.Web.UI.WebControls.Button Btn_Add;
    protected System.Web.UI.WebControls.Button Btn_Mod;
    protected System.Web.UI.WebControls.Button Btn_Del;

    // 记录起始时间
    int startTick;
    /// <summary>
    /// Wiring is done in OnInit on every request, so the pager has its DAL, page and target grid
    /// before Load and before any postback handler calls a Bind method.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

         DataAccessLibrary dal = DALFactory.CreateDAL();

        // 翻页功能 绑定数据库连接控件
        Pager1.DAL = dal;

        // 翻页功能 绑定当前页面
        Pager1.PagerSQL.Page = this;

        // 翻页功能 SQL语句生成类别
        Pager1.PagerSQL.SetPagerSQLKind = ZENDATO.Controls.Pager.PagerSQLKind.TopSqlClass;

        // 翻页功能 绑定所需刷新的数据展示控件
        Pager1.ShowDataControl = this.GV;

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // TickCount is in milliseconds; GridBinded subtracts this start, so the time it writes
        // covers the span from load through binding.
        startTick = System.Environment.TickCount;
        // 第一次显示页面的时候绑定
        if (!Page.IsPostBack)
        {               
            // SetPagerInfo is not called on postbacks, so the Bind calls in the button handlers
            // work with whatever settings the pager holds at that point.
            SetPagerInfo();

        }
       


    }

    /// <summary>
    /// 绑定翻页功能参数
    /// </summary>
    private void SetPagerInfo()
    {
        // 要查询的数据表名
        Pager1.PagerSQL.TableName = "News_NewsInfo";

        // 要查询的字段
        Pager1.PagerSQL.TableShowColumns = "*";

        // 要查询的表的主键
        Pager1.PagerSQL.TableIDColumn = "NewsID";

        // 要查询的表的排序代码字段
        // 如果是多个排序
        // 例如先按部门排序，再按职位排序    
        Pager1.PagerSQL.TableOrderByColumns = "NewsID";

        // 设定查询条件
        Pager1.PagerSQL.TableQuery = "";

        // 设定页容量 大小 - 每一页的数据量
        Pager1.PageSize = 4;

        // 设定页面的sql语句生成形式
        // 第二种分页增加速度OFFSET 分页方法 为了支持 GridView 的默认翻页功能 （OffsetSqlClass）
        // 第三种分页增加速度连接排序代码ID 法 （TopSqlClass）
        //   如果数据的项数     大于 页容量 ，用 混合分页TopAndOffsetSqlClass  
        //   如果数据的项数 等于 小于 页容量，用 连接排序代码ID分页法TopSqlClass  
        //   一般情况下：                    用 连接排序代码ID分页法TopSqlClass  
        Pager1.PagerSQL.SetPagerSQLKind = ZENDATO.Controls.Pager.PagerSQLKind.TopSqlClass;
    }
   
    /// <summary>
    /// 数据发生了翻页后产生的动作
    /// 发生了翻页动作后会绑定下面两个事件，先PageChanged - 绑定前，
    /// 再GridBinded - 绑定后，
    /// 
    /// PageChanged - 翻页前
    /// 在此事件中处理翻页前需要处理的问题，如检查
    /// 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Pager1_PageChanged(object sender, ZENDATO.Controls.Pager.PageArgs e)
    {
        Response.Write("绑定前<BR>");
      

   
    }

    /// <summary>
    /// 数据发生了翻页后产生的动作
    /// GridBinded - 翻页后
    /// 在此事件中处理翻页后需要处理的问题
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Pager1_GridBinded(object sender, ZENDATO.Controls.Pager.PageArgs e)
    {
        int elapsed = System.Environment.TickCount - startTick;
        Response.Write("绑定后，用时：");
        Response.Write(elapsed.ToString());
        Response.Write("毫秒<BR>使用的SQL语句：");
        // Writes the SQL the pager produces for its current PageIndex, using the TopSqlClass kind
        // set in OnInit and SetPagerInfo.
        Response.Write(Pager1.PagerSQL.GetSQLByPageIndex(Pager1.PageIndex));
    }




    /// <summary>
    /// 重新按查询条件 绑定数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Btn_Search_Click(object sender, EventArgs e)
    {
        string Query = "";
        string title = this.Txt_Title.TextTrimNone;
        if (title.Length > 0)
            {
                // Each backslash becomes four and each single quote is doubled before the text
                // goes inside a like '%...%' literal. For example, O'Neil gives " title like
                // '%O''Neil%'", since Query is still empty at this point.
                title = title.Replace("\\", "\\\\\\\\").Replace("'", "''");
                if (Query.Length == 0)
                    Query = " title like '%" + title + "%'";               
            else
                Query = Query +" and title like '%" + title + "%'";
            }

        // 设定查询条件
        Pager1.PagerSQL.TableQuery = Query;
        // An empty title leaves Query empty, which clears any earlier filter before the grid is
        // rebound from the first page.
        Pager1.BindFirstPage();
      
    }
   
    protected void Btn_Add_Click(object sender, EventArgs e)
    {

        // The add, modify and delete buttons change no data here; they only rebind the grid
        // through the pager, from page one, from the current page, or from the current page
        // through BindThisPageForDelete.
        Pager1.BindFirstPage();
    }
    protected void Btn_Mod_Click(object sender, EventArgs e)
    {
        Pager1.BindThisPage();
        
    }
    protected void Btn_Del_Click(object sender, EventArgs e)
    {
        Pager1.BindThisPageForDelete();
    }
}
}
