using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Data;

using ZENDATO.Controls;

namespace ZENDATO.Manager.CommonClass
{
    /// <summary>
    /// 数据列表页面的基类（BasePageList）
    /// 用于数据列表页面的基础类
    /// 
    /// 本模块的功能主要实现的功能 -- 初始化，检索
    /// 
    /// 初始化时涉及功能编号等参数的检查
    /// 检查查询条件的合法性
    /// Lbl_Title 标题内容设定
    /// 权限设定
    /// 权限控制设定
    /// 
    /// 检索功能代码
    /// 检索条件生成控件时由控件自动生成
    /// 有检索条件时，由检索按钮触发事件自动生成
    /// </summary>
    public class BasePageList : BasePage
    {

        /// <summary>
        /// 模块页面的翻页控件调用
        /// </summary>
        public QuickPager myPager;
        /// <summary>
        /// 模块页面的数据列表控件调用
        /// </summary>
        public MyGrid myGrid;

        /// <summary>
        /// 模块页面的检索条件控件调用
        /// </summary>
        public MyFind myFind;

        /// <summary>
        /// 检索按钮
        /// </summary>
        public Button Btn_Search;
      
        /// <summary>
        /// 数据列表页面的初始化过程
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // base.OnInit must run first. It reads and checks fid, so FunctionID is valid before
            // it is handed to the pager, grid and find controls.
            base.OnInit(e);


            // 页面初始化时，如果翻页功能调用了
            // 设定页面参数，生成满足条件的SQL语句的信息
            if (myPager != null)
            {
                // 翻页功能 绑定当前页面
                this.myPager.Page = this;

                // 翻页功能 绑定所需刷新的数据展示控件
                this.myPager.ShowDataControl = this.myGrid;

                // 翻页功能 绑定模块编号
                this.myPager.FunctionID = FunctionID;

                // 翻页功能 初始化
                myPager.SetPagerInfo();
            }


            // 数据列表展示控件 页面初始化时，如果数据列表功能调用了
            // 数据列表展示控件 绑定数据库连接控件
            if (myGrid != null)
            {
                // The grid and the find control share the page's dal with the pager, so they all
                // use one data connection per request.
                this.myGrid.DAL = this.dal;

                // 数据列表展示控件 绑定模块参数
                myGrid.FunctionID = this.FunctionID;
            }


            // 检索条件控件 页面初始化时，如果检索条件功能调用了
            // 检索条件控件 绑定数据库连接控件
            if (myFind != null)
            {
                this.myFind.DAL = this.dal;

                // 检索条件控件 绑定模块参数
                myFind.FunctionID = this.FunctionID;

                // 设定检索项目数量，相当于检索项目每行数量
                myFind.SetTDColumns = 4;
            }

            // 绑定 检索按钮触发事件      
            if (Btn_Search != null)
            {
              
                // The handler is attached on every request, postbacks included, so that Click can
                // fire. It uses myPager and myFind without checks, so a page with Btn_Search needs
                // both.
                this.Btn_Search.Click += new System.EventHandler(this.Btn_Search_Click);
            }
        
      
   
        }

              

        /// <summary>
        /// The current search condition replaces the pager's TableQuery, and paging restarts at
        /// page one so an old page number is not applied to the new result.
        /// </summary>
        private void Btn_Search_Click(object sender, EventArgs e)
        {
            // 把生成的检索条件代入 翻页控件
            this.myPager.PagerSQL.TableQuery = this.myFind.GetSearchWhere();

            // 绑定第一页
            this.myPager.BindFirstPage();
        }


       
    }
}
