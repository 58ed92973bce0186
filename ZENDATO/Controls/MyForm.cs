/*
 * Renders one labelled text box per column of the module's table, except the key column, and
 * writes the boxes back as an insert or an update. CreateChildControls looks up the table and key
 * column for FunctionID, loads the row whose key equals SetDataID and fills the boxes from it.
 * SaveData turns each box into a parameter named after its column and reports the result in an
 * alert. tableName, idColumn and boxes are set while the children are created, and SaveData forces
 * that step with EnsureChildControls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZENDATO.Data;
using ZENDATO.Controls.Info;

namespace ZENDATO.Controls
{
    /// <summary>
    /// 表单控件（MyForm）
    /// 为模块数据表中除主键外的每个字段生成带标题的文本框，修改时填入记录的值
    /// 保存时增加或修改记录，并提示结果
    /// </summary>
    public class MyForm : WebControl, INamingContainer
    {
        /// <summary>
        /// Each form creates its own data access object rather than sharing the page's.
        /// </summary>
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        /// <summary>
        /// 模块编号
        /// </summary>
        public string FunctionID;

        /// <summary>
        /// 操作类型
        /// </summary>
        public myFormControlKind ControlKind;

        /// <summary>
        /// 要修改或者审核的记录ID
        /// </summary>
        public string SetDataID;

        private string tableName;
        private string idColumn;
        private List<TextBox> boxes = new List<TextBox>();

        protected override void CreateChildControls()
        {
            string[] info = dal.ExecuteStringsBySingleRow("select TableName, IDColumn from Manage_Function_Info where FunctionID = " + FunctionID);
            tableName = info[0];
            idColumn = info[1];
            // When no row matches, the table still carries the column schema, so an add form shows
            // every column with empty boxes.
            DataTable data = dal.ExecuteFillDataTable("select * from " + tableName + " where " + idColumn + " = " + SetDataID);
            Table table = new Table();
            foreach (DataColumn column in data.Columns)
            {
                if (column.ColumnName == idColumn)
                    continue;
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                cell.Text = column.ColumnName + "：";
                row.Cells.Add(cell);
                TextBox box = new TextBox();
                box.ID = "Txt_" + column.ColumnName;
                if (data.Rows.Count > 0)
                {
                    object value = data.Rows[0][column];
                    // Dates are written in a fixed year-month-day hour:minute:second pattern. Any
                    // other value goes through ToString, which turns DBNull into an empty box.
                    box.Text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : value.ToString();
                }
                cell = new TableCell();
                cell.Controls.Add(box);
                row.Cells.Add(cell);
                table.Rows.Add(row);
                boxes.Add(box);
            }
            Controls.Add(table);
        }

        /// <summary>
        /// 增加时增加记录，否则修改记录；空的文本框保存为 null
        /// </summary>
        public void SaveData()
        {
            EnsureChildControls();
            // Execute sends every listed parameter with each command, so leftovers from earlier
            // commands on this object would be sent again without this clear.
            dal.ParameterManager.ClearParameter();
            foreach (TextBox box in boxes)
                dal.ParameterManager.AddNewInParameter<object>("@" + box.ID.Substring(4), box.Text.Length > 0 ? (object)box.Text : DBNull.Value);
            // Any kind other than Add, Audit included, updates the row whose key equals SetDataID.
            if (ControlKind == myFormControlKind.Add)
                dal.InsertData(tableName);
            else
                dal.UpdateData(tableName, idColumn + " = " + SetDataID);

            // Execute resets ErrorMessage at the start of each command, so this reflects only the
            // insert or update just run.
            if (dal.ErrorMessage.Length > 0)
                Functions.PageRegisterAlert(Page, "保存数据失败：" + dal.ErrorMessage);
            else
                Functions.PageRegisterAlert(Page, "保存数据成功！");
        }
    }
}
