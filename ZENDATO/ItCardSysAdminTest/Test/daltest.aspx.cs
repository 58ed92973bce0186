/*
 * An exercise page for DataAccessLibrary. Its buttons insert, update and delete News_NewsInfo rows
 * through parameterised table calls and the Proc_News_Mod procedure, call each read helper, and
 * delete two rows inside a transaction. After each write the code reads ErrorMessage and
 * ExecuteRowCount from the same dal instead of catching exceptions, writes counts to the response,
 * and registers a client alert when an error message is present or the affected row count is not
 * exactly one. Parameters live in the dal's ParameterManager, so each sequence starts by clearing
 * them.
 */
namespace ZENDATO.Manage.Test
{
    using ZENDATO.Controls;
    using ZENDATO.Data;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class daltest : System.Web.UI.Page
    {
        /// <summary>
        /// One dal per page instance serves every handler of a request; its parameters,
        /// ErrorMessage, ExecuteRowCount and transaction stay on it between calls.
        /// </summary>
        private DataAccessLibrary dal = DALFactory.CreateDAL();
        protected System.Web.UI.WebControls.Button Btn_Add;
        protected System.Web.UI.WebControls.Button Btn_DataTable;
        protected System.Web.UI.WebControls.Button Btn_Del;
        protected System.Web.UI.WebControls.Button Btn_DelMore;
        protected System.Web.UI.WebControls.Button Btn_Update;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Btn_Add_Click(object sender, EventArgs e)
        {
            // Clearing first keeps parameters left by an earlier call on this dal from being sent
            // with this insert.
            this.dal.ParameterManager.ClearParameter();
            // @Title is added with an explicit size of 50; the other parameters use the generic
            // overload, with their value type given as the type argument.
            this.dal.ParameterManager.AddNewInParameter("@Title", "参数化SQL语句的标题", 50);
            this.dal.ParameterManager.AddNewInParameter<string>("@Content", "嘻嘻哈哈");
            this.dal.ParameterManager.AddNewInParameter<DateTime>("@AddedDate", DateTime.Now);
            this.dal.ParameterManager.AddNewInParameter<int>("@Hits", 3);
            // InsertData receives only the table name, so it works from the four parameters just
            // added; its returned string and the affected row count are written out.
            string Result = this.dal.InsertData("News_NewsInfo");
            base.Response.Write(Result);
            base.Response.Write("<BR>" + this.dal.ExecuteRowCount.ToString());
            // Failure is read from ErrorMessage, which must be non-null here; the stored-procedure
            // insert runs only when the table insert reported no error.
            if (this.dal.ErrorMessage.Length > 0)
            {
                Functions.PageRegisterAlert(base.Page, "添加数据的时候发生异常，请与管理员联系！");
            }
            else
            {
                this.dal.ParameterManager.ClearParameter();
                this.dal.ParameterManager.AddNewInParameter("@Title", "储存过程的标题", 50);
                this.dal.ParameterManager.AddNewInParameter<string>("@Content", "嘻嘻哈哈");
                this.dal.ParameterManager.AddNewInParameter<DateTime>("@AddedDate", DateTime.Now);
                this.dal.ParameterManager.AddNewInParameter<int>("@Hits", 3);
                // @NewsID is an Int32 output parameter filled by the procedure and read back after
                // ExecuteNonQuery through the ParameterManager indexer.
                this.dal.ParameterManager.AddNewOutParameter("@NewsID", DbType.Int32);
                this.dal.ExecuteNonQuery("Proc_News_Mod");
                Result = this.dal.ParameterManager["@NewsID"].Value.ToString();
                base.Response.Write("<BR>" + Result);
                base.Response.Write("<BR>" + this.dal.ExecuteRowCount.ToString());
                if (this.dal.ErrorMessage.Length > 0)
                {
                    Functions.PageRegisterAlert(base.Page, "添加数据的时候发生异常，请与管理员联系！");
                }
                else if (this.dal.ExecuteRowCount != 1)
                {
                    Functions.PageRegisterAlert(base.Page, "没有正确添加这条数据，请与管理员联系！");
                }
            }
        }

        protected void Btn_Del_Click(object sender, EventArgs e)
        {
            // The id is fixed, so once row 18 is gone, a second click affects 0 rows and shows the
            // not-deleted alert rather than the exception alert.
            string Sql = "delete from News_NewsInfo where newsID = 18 ";
            this.dal.ExecuteNonQuery(Sql);
            if (this.dal.ErrorMessage.Length > 0)
            {
                Functions.PageRegisterAlert(base.Page, "删除数据的时候发生异常，请与管理员联系！");
            }
            else if (this.dal.ExecuteRowCount != 1)
            {
                Functions.PageRegisterAlert(base.Page, "没有正确删除这条数据，请与管理员联系！");
            }
        }

        /// <summary>
        /// Calls each read helper once and discards the results: a table, a data set, a single
        /// value, one row's values, one column's values and an existence check.
        /// </summary>
        protected void Btn_DataTable_Click(object sender, EventArgs e)
        {
            string Sql = "select * from News_NewsInfo";
            this.dal.ExecuteFillDataTable(Sql);
            this.dal.ExecuteFillDataSet(Sql);
            Sql = "select top 1 title from News_NewsInfo where NewsID = 21";
            this.dal.ExecuteString(Sql);
            Sql = "select top 1 title,Content,AddedDate,Hits from News_NewsInfo where NewsID = 21";
            this.dal.ExecuteStringsBySingleRow(Sql);
            Sql = "select hits from News_NewsInfo";
            this.dal.ExecuteStringsByColumns(Sql);
            // select top 1 1 returns a row only when a matching title exists, which is the query
            // ExecuteExists is given to test.
            Sql = "select top 1 1 from News_NewsInfo where title = '一个标题'";
            this.dal.ExecuteExists(Sql);
        }

        protected void Btn_DelMore_Click(object sender, EventArgs e)
        {
            // Both deletes run inside the transaction begun here; TranCommit is reached only when
            // each delete reports no error and exactly one affected row, for example when rows 13
            // and 14 are both present.
            this.dal.TranManager.TranBegin();
            string Sql = "delete from News_NewsInfo where newsID = 13 ";
            this.dal.ExecuteNonQuery(Sql);
            if (this.dal.ErrorMessage.Length > 0)
            {
                Functions.PageRegisterAlert(base.Page, "删除数据的时候发生异常，请与管理员联系！");
            }
            else
            {
                if (this.dal.ExecuteRowCount != 1)
                {
                    this.dal.TranManager.TranRollBack();
                    Functions.PageRegisterAlert(base.Page, "没有正确删除这条数据，请与管理员联系！");
                    return;
                }
                Sql = "delete from News_NewsInfo where newsID = 14  ";
                this.dal.ExecuteNonQuery(Sql);
                if (this.dal.ErrorMessage.Length > 0)
                {
                    Functions.PageRegisterAlert(base.Page, "删除数据的时候发生异常，请与管理员联系！");
                    return;
                }
                if (this.dal.ExecuteRowCount != 1)
                {
                    // If row 14 is missing, rolling back here undoes the delete of row 13 made
                    // earlier in the same transaction.
                    this.dal.TranManager.TranRollBack();
                    Functions.PageRegisterAlert(base.Page, "没有正确删除这条数据，请与管理员联系！");
                    return;
                }
                this.dal.TranManager.TranCommit();
            }
        }

        protected void Btn_Update_Click(object sender, EventArgs e)
        {
            this.dal.ParameterManager.ClearParameter();
            this.dal.ParameterManager.AddNewInParameter("@Title", "参数化SQL语句的标题", 50);
            this.dal.ParameterManager.AddNewInParameter<string>("@Content", "嘻嘻哈哈");
            this.dal.ParameterManager.AddNewInParameter<DateTime>("@AddedDate", DateTime.Now);
            this.dal.ParameterManager.AddNewInParameter<int>("@Hits", 3);
            // Setting Value through the indexer after the parameter was added replaces the title,
            // so the update writes the second text rather than the first.
            this.dal.ParameterManager["@Title"].Value = "后来修改了";
            // UpdateData gets the table and a where clause and uses the current parameters, so
            // only the row with NewsID 21 is targeted and exactly one affected row is expected.
            this.dal.UpdateData("News_NewsInfo", "NewsID = 21");
            base.Response.Write("<BR>" + this.dal.ExecuteRowCount.ToString());
            if (this.dal.ErrorMessage.Length > 0)
            {
                Functions.PageRegisterAlert(base.Page, "修改数据的时候发生异常，请与管理员联系！");
            }
            else if (this.dal.ExecuteRowCount != 1)
            {
                Functions.PageRegisterAlert(base.Page, "没有正确修改这条数据，请与管理员联系！");
            }
            else
            {
                this.dal.ParameterManager.ClearParameter();
                this.dal.ParameterManager.AddNewInParameter("@Title", "储存过程的标题有修改了————", 50);
                this.dal.ParameterManager.AddNewInParameter<string>("@Content", "嘻嘻哈哈");
                this.dal.ParameterManager.AddNewInParameter<DateTime>("@AddedDate", DateTime.Now);
                this.dal.ParameterManager.AddNewInParameter<int>("@Hits", 3);
                // Here @NewsID is an input with the value 25, while Btn_Add_Click passes it to the
                // same procedure as an output; the check below again expects one changed row.
                this.dal.ParameterManager.AddNewInParameter<int>("@NewsID", 25);
                this.dal.ExecuteNonQuery("Proc_News_Mod");
                base.Response.Write("<BR>" + this.dal.ExecuteRowCount.ToString());
                if (this.dal.ErrorMessage.Length > 0)
                {
                    Functions.PageRegisterAlert(base.Page, "修改数据的时候发生异常，请与管理员联系！");
                }
                else if (this.dal.ExecuteRowCount != 1)
                {
                    Functions.PageRegisterAlert(base.Page, "没有正确修改这条数据，请与管理员联系！");
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
