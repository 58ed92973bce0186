/*
 * Shows one page of a table's rows in a GridView, then renders a record count and first, previous,
 * next and last links that post back to this control. SetPagerInfo fills PagerSQL from the
 * module's settings. BindFirstPage and BindThisPageForDelete recount the rows and clamp the page
 * index before binding. BindThisPage rebuilds the SQL, raises PageChanged, binds the grid and
 * raises GridBinded. The page index, the counts and the whole PagerSQL setup are kept in view
 * state, so a postback that only turns the page needs neither SetPagerInfo nor a recount.
 * ShowDataControl must be set before any binding.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZENDATO.Data;
using ZENDATO.Controls.Pager;

namespace ZENDATO.Controls
{
    /// <summary>
    /// 翻页控件（QuickPager）
    /// 按 PagerSQL 生成的SQL语句取出一页数据，绑定到数据展示控件
    /// 显示记录数、第几页和首页、上一页、下一页、末页的回发链接
    /// 页码、记录数和 PagerSQL 的设定在回发之间保存在 ViewState
    /// </summary>
    public class QuickPager : Control, IPostBackEventHandler
    {
        /// <summary>
        /// Created lazily by the DAL getter; assigning DAL first lets the pager share another
        /// object.
        /// </summary>
        private DataAccessLibrary dal;

        /// <summary>
        /// 数据库连接，没有设定时自己创建
        /// </summary>
        public DataAccessLibrary DAL
        {
            get
            {
                if (dal == null)
                    dal = DALFactory.CreateDAL();
                return dal;
            }
            set { dal = value; }
        }

        /// <summary>
        /// SQL语句生成类
        /// </summary>
        public QuickPagerSQL PagerSQL = new QuickPagerSQL();

        /// <summary>
        /// 要刷新的数据展示控件
        /// </summary>
        public GridView ShowDataControl;

        /// <summary>
        /// 模块编号
        /// </summary>
        public string FunctionID;

        /// <summary>
        /// 当前页码，从 1 开始
        /// </summary>
        public int PageIndex = 1;

        /// <summary>
        /// 满足查询条件的记录数
        /// </summary>
        public int RecordCount;

        /// <summary>
        /// 绑定前的事件
        /// </summary>
        public event EventHandler<PageArgs> PageChanged;

        /// <summary>
        /// 绑定后的事件
        /// </summary>
        public event EventHandler<PageArgs> GridBinded;

        /// <summary>
        /// 页容量
        /// </summary>
        public int PageSize
        {
            // The value lives only in PagerSQL, so the page count and the limit clause read the
            // same number.
            get { return PagerSQL.PageSize; }
            set { PagerSQL.PageSize = value; }
        }

        /// <summary>
        /// 按模块编号从 Manage_Function_Info 读取翻页的设定
        /// </summary>
        public void SetPagerInfo()
        {
            // Values are read by position, so info[0] to info[4] follow the select list, and
            // int.Parse throws if PageSize is not an integer string. TableQuery is not touched
            // here, so a search condition set earlier is kept.
            string[] info = DAL.ExecuteStringsBySingleRow("select TableName, ShowColumns, IDColumn, OrderByColumns, PageSize from Manage_Function_Info where FunctionID = " + FunctionID);
            PagerSQL.TableName = info[0];
            PagerSQL.TableShowColumns = info[1];
            PagerSQL.TableIDColumn = info[2];
            PagerSQL.TableOrderByColumns = info[3];
            PageSize = int.Parse(info[4]);
        }

        /// <summary>
        /// 重新计算记录数，绑定第一页
        /// </summary>
        public void BindFirstPage()
        {
            PageIndex = 1;
            BindThisPageForDelete();
        }

        /// <summary>
        /// 删除后重新计算记录数，绑定本页，本页已超过末页时绑定末页
        /// </summary>
        public void BindThisPageForDelete()
        {
            string where = PagerSQL.TableQuery.Length > 0 ? " where " + PagerSQL.TableQuery : "";
            // The count uses the same condition as the page query, so the page count matches the
            // pages that can actually be shown.
            RecordCount = Convert.ToInt32(DAL.ExecuteString("select count(*) from " + PagerSQL.TableName + where));
            PagerSQL.ComputePageCount(RecordCount, PageSize);
            // Clamps PageIndex into 1..PageCount. With 41 records and PageSize 20, PageCount is 3,
            // so PageIndex 5 becomes 3. With 0 records PageCount is 0, Min gives 0 and Max lifts
            // it back to 1.
            PageIndex = Math.Max(1, Math.Min(PageIndex, PagerSQL.PageCount));
            BindThisPage();
        }

        /// <summary>
        /// 绑定本页
        /// </summary>
        public void BindThisPage()
        {
            // Changes that a PageChanged handler makes to PagerSQL's table, column or query fields
            // take effect only on the next bind. PageIndex and PageSize are read after the event,
            // so changes to those apply at once.
            PagerSQL.CreateSQL();
            if (PageChanged != null)
                PageChanged(this, new PageArgs());
            // For example, page 3 with PageSize 20 asks for limit 40,20, which is rows 41 to 60 in
            // sort order.
            ShowDataControl.DataSource = DAL.ExecuteFillDataTable(PagerSQL.GetSQLByPageIndex(PageIndex));
            ShowDataControl.DataBind();
            if (GridBinded != null)
                GridBinded(this, new PageArgs());
        }

        /// <summary>
        /// 第一次显示页面时，在页面的 Page_Load 之后绑定第一页
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Nothing is rebound here on postbacks; a page change arrives through
            // RaisePostBackEvent.
            if (!Page.IsPostBack)
                BindFirstPage();
        }

        /// <summary>
        /// 点击翻页链接
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            // The argument is the page number that RenderLink wrote into the link. int.Parse
            // throws on a non-numeric argument.
            PageIndex = int.Parse(eventArgument);
            BindThisPage();
        }

        protected override object SaveViewState()
        {
            // This array order is the contract with LoadViewState: both must list the same nine
            // values in the same positions.
            return new object[] { PageIndex, RecordCount, PagerSQL.PageCount, PageSize, PagerSQL.TableName, PagerSQL.TableShowColumns,
                PagerSQL.TableIDColumn, PagerSQL.TableOrderByColumns, PagerSQL.TableQuery };
        }

        protected override void LoadViewState(object savedState)
        {
            // Reads each value back from the position SaveViewState wrote it to, unboxing the ints
            // and casting the strings.
            object[] state = (object[])savedState;
            PageIndex = (int)state[0];
            RecordCount = (int)state[1];
            PagerSQL.PageCount = (int)state[2];
            PageSize = (int)state[3];
            PagerSQL.TableName = (string)state[4];
            PagerSQL.TableShowColumns = (string)state[5];
            PagerSQL.TableIDColumn = (string)state[6];
            PagerSQL.TableOrderByColumns = (string)state[7];
            PagerSQL.TableQuery = (string)state[8];
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Requesting a postback reference registers the postback script and the hidden event
            // fields. The links written in Render call that script.
            Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // For example, 41 records on the first page print 共41条记录 第1/3页, followed by the four
            // links.
            writer.Write("共" + RecordCount + "条记录 第" + PageIndex + "/" + PagerSQL.PageCount + "页 ");
            RenderLink(writer, "首页", 1);
            RenderLink(writer, "上一页", PageIndex - 1);
            RenderLink(writer, "下一页", PageIndex + 1);
            RenderLink(writer, "末页", PagerSQL.PageCount);
        }

        /// <summary>
        /// 翻到第 index 页的链接，就是本页或者页码超出时只显示文字
        /// </summary>
        private void RenderLink(HtmlTextWriter writer, string text, int index)
        {
            // A label is plain text when its target falls outside 1..PageCount or is the current
            // page. On page 1 of 3, 首页 and 上一页 are text while 下一页 and 末页 are links. When PageCount
            // is 0, all four are text.
            if (index < 1 || index > PagerSQL.PageCount || index == PageIndex)
                writer.Write(text + " ");
            else
                writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString()) + "\">" + text + "</a> ");
        }
    }
}
