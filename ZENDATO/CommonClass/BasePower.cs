/*
 * Base for admin pages that gives each page instance its own data access object and turns off
 * response caching. Its CheckPower method sends users who are not logged in to the login page and
 * stops users whose function list lacks the requested fid. The data access object is disposed when
 * the page unloads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Data;
using Nature.User;

/// <summary>
///BasePower 基础权限控制基类 
/// </summary>
namespace ZENDATO.Manager.CommonClass
{
    /// <summary>
    /// 页面的基础权限控制基类（BasePower）
    /// </summary>
    public class BasePower : System.Web.UI.Page
    {

        /// <summary>
        /// 数据库连接
        /// </summary>
        public DataAccessLibrary dal = DALFactory.CreateDAL();       
      
        /// <summary>
        /// 将用户的相关信息保存入数组中。
        /// </summary>
        public string[] EmpInfo;
        /// <summary>
        /// 在页面初始化时：
        /// 用户信息进行初始化
        /// 设定页面cache未储存类型
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            EmpInfo = new string[6] ;

            EmpInfo[0] = "";           
       
            // 设定页面cache未储存类型
            Response.Cache.SetNoStore();
        }

        /// <summary>
        /// 权限控制
        /// 未登录用户跳转至登陆页面，没有本模块权限的用户提示后结束
        /// </summary>
        public void CheckPower()
        {
            // The user is resolved through the page's own dal, so CheckPower must run before
            // OnUnload disposes it.
            UserManage userManage = new UserManage();
            userManage.DAL = dal;
            BaseUserInfo userInfo = userManage.UserInfo;
            // Permission is an exact match of the fid query value against the comma-split
            // FunctionIDs: with "3,12,40", fid 12 passes and fid 1 does not, and a list written
            // "3, 12" would not match 12 because of the space.
            if (userInfo == null)
                Response.Redirect("~/Login.aspx?ReturnUrl=" + Server.UrlEncode(Request.RawUrl));
            else if (Array.IndexOf(userInfo.FunctionIDs.Split(','), Request.QueryString["fid"]) < 0)
            {
                Response.Write("您没有使用本模块的权限！");
                Response.End();
            }
        }

        /// <summary>
        /// 离开本页面时 ，先关闭数据库连接
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnload(EventArgs e)
        {
            // Disposing before base.OnUnload releases the database connection once the page is
            // done; dal cannot be used after this point.
            if (dal != null)
                dal.Dispose();

            base.OnUnload(e);
        }

      
    }
}
