using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace ZENDATO.Manager.CommonClass
{
    /// <summary>
    /// 模块页面的基类（BasePage）
    /// 用于模块页面的基础类
    /// 
    /// 本模块的功能主要实现的功能 -- 初始化
    /// 
    /// 初始化时涉及功能编号等参数的检查
    /// 检查查询条件的合法性
    /// Lbl_Title 标题内容设定
    /// 权限设定
    /// 权限控制设定
    /// </summary>
    public class BasePage : BasePower
    {

        /// <summary>
        /// 模块功能编号
        /// </summary>
        public string FunctionID = "";

        /// <summary>
        /// 本模块的标题标签（使用较多）
        /// </summary>
        public System.Web.UI.WebControls.Label Lbl_Title;

        /// <summary>
        /// 所属部门参数
        /// 这个参数在某些模块需当作查询条件。
        /// 本模块的功能主要用于过渡，初始化链接时直接传递参数
        /// </summary>
        public string DepartmentID = "-3";

        /// <summary>
        /// 在页面初始化时
        /// 	模块编号令参数初始化
        /// 	检查查询条件的合法性
        /// 	Lbl_Title 标题内容设定
        /// 	权限设定 如果是未登录用户，则跳转至登陆用户
        /// 	权限控制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // 模块编号令参数初始化
            FunctionID = Request.QueryString["fid"];

            // 检查查询条件的合法性
            if (!Functions.IsInt(FunctionID))
            {
                // Response.End stops the request here, so everything below, including the title
                // SQL, only runs with an integer fid.
                Response.Write("模块参数不正确！");
                Response.End();
            }


            // 所属部门参数初始化
            DepartmentID = Request.QueryString["did"];
            // A missing or non-integer did falls back to -3, the same value the field starts with.
            if (!Functions.IsInt(DepartmentID))
                DepartmentID = "-3";

          

            // 权限控制
            CheckPower();

            // Lbl_Title 标题内容设定
            if (!Page.IsPostBack && Lbl_Title != null)
            {
                // The title is read only on first load, and only when the page has a Lbl_Title. On
                // postback the label keeps its text through view state.
                string SQL = "select FunctionTitle from Manage_Function_Info where FunctionID=" + FunctionID;
                Lbl_Title.Text = dal.ExecuteString(SQL);
            }
        }
    }
}
