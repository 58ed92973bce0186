/*
 * Adds form handling on top of BasePage. After the inherited fid and permission checks, it reads
 * the record id (id) and operation kind (k) from the query string and rejects an id that is not an
 * integer. It then passes the function id, kind and record id to the MyForm control when one is
 * declared. Both save buttons get a client-side myCheck() hook and server click handlers that
 * forward to myForm.SaveData, and on the first request kind 2 hides the save-and-continue button.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Controls;
using ZENDATO.Controls.Info;

namespace ZENDATO.Manager.CommonClass
{
    /// <summary>
    /// 表单页面的基类（BasePageForm）
    /// 用于表单页面的基础类
    /// 
    /// 本模块的功能主要实现的功能 -- 初始化，保存数据
    /// 
    /// 初始化时涉及功能编号等参数的检查
    /// 权限设定
    /// 权限控制
    /// </summary>
    public class BasePageForm : BasePage
    {                

        /// <summary>
        /// 要修改或者是审核主键ID字段的值
        /// </summary>
        /// 
        public string DataID;

        /// <summary>
        /// 操作类型 1增加，2修改，3审核
        /// </summary>
        public string Kind;

        /// <summary>
        /// 保存按钮
        /// </summary>
        public System.Web.UI.WebControls.Button Btn_Save;

        /// <summary>
        /// 保存并继续添加按钮
        /// </summary>
        public System.Web.UI.WebControls.Button Btn_SaveContinue;

        /// <summary>
        /// 模块页面的表单控件调用
        /// </summary>
        protected MyForm myForm;

        /// <summary>
        /// 页面初始化时的运作过程
        /// 通过获取是增加的操作还是修改的操作。来提示按钮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Runs BasePage and BasePower initialisation first, so fid validation and CheckPower
            // have already stopped the request if they fail, before id and k are read here.
            base.OnInit(e);


            DataID = Request.QueryString["id"];          
            Kind = Request.QueryString["k"];
            // When Functions.IsInt rejects the id, Response.End stops the request, so the form
            // below is never configured with it.
            if (!Functions.IsInt(DataID))
            {
                Response.Write("记录ID不正确！");
                Response.End();
            }

            // 页面初始化时，如果管理表单功能调用了
            // 设定页面参数，判断是新添加还是修改还是审核
            if (myForm != null)
            {
                myForm.FunctionID = FunctionID;
                // k goes through int.Parse, which throws if k is absent or not an integer, and the
                // number is cast straight to myFormControlKind (1 add, 2 modify, 3 audit per the
                // Kind field comment).
                myForm.ControlKind = (myFormControlKind)(int.Parse(Kind));
                myForm.SetDataID = DataID;
            }

            // 绑定保存按钮的客户端检查
            if (Btn_Save != null)
                Btn_Save.Attributes.Add("onclick", "return myCheck()");
            // The client onclick returns the result of myCheck(), so a false return cancels the
            // submit and the server Click handler never fires.
            if (Btn_SaveContinue != null)
                Btn_SaveContinue.Attributes.Add("onclick", "return myCheck()");

            // 绑定 保存按钮触发事件
            if (Btn_Save != null)
                this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
            // Handlers are attached in OnInit so they exist before ASP.NET raises postback events,
            // which happens after Load.
            if (Btn_SaveContinue != null)
                this.Btn_SaveContinue.Click += new System.EventHandler(this.Btn_SaveContinue_Click);

            // 根据不同类型，调整按钮的名称
            if (!Page.IsPostBack)
            {
                // Button changes are made only on the first request; Text and Visible are kept in
                // view state on later postbacks. Kind 1, 3 or any other value leaves both buttons
                // unchanged.
                switch (Kind)
                {
                    case "1":
                        break;
                    case "2":
                        if (Btn_SaveContinue != null)
                        {
                            Btn_SaveContinue.Text = " 保 存 ";
                            Btn_SaveContinue.Visible = false;
                        }
                        break;
                                         
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 保存完毕后关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Save_Click(object sender, EventArgs e)
        {
            // The page only forwards the click to MyForm.SaveData, which works with the id, kind
            // and function id given to it in OnInit.
            this.myForm.SaveData();
        }

        /// <summary>
        ///  保存完毕后不关闭，继续添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_SaveContinue_Click(object sender, EventArgs e)
        {
            this.myForm.SaveData();
        }
    }
}
