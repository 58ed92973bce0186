/*
 * Fills a drop-down from a view on the first request, using the inherited data access object.
 * Because only BasePower is inherited, no fid or permission check runs here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZENDATO.Manager.CommonClass;

namespace ZENDATO.Manage.Test.tree
{
    public class tree2 : BasePower
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList Lst;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Lst.DataSource = dal.ExecuteFillDataTable("select NoteID , NoteTitle from V_Test_Tree2 ");
                Lst.DataBind();
            }
        
        }
    }
}
