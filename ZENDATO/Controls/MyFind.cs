/*
 * Builds a table of labelled search text boxes from the comma-separated column list stored for the
 * module, and turns whatever the user typed into a SQL condition. CreateChildControls reads that
 * list and records each box in boxes. GetSearchWhere calls EnsureChildControls first, so the boxes
 * exist and hold the posted values before it reads them. Each box ID carries its column name after
 * a four-character prefix, which is how a value is mapped back to its column. DAL and FunctionID
 * must be set before the child controls are created.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZENDATO.Data;

namespace ZENDATO.Controls
{
    /// <summary>
    /// 检索条件控件（MyFind）
    /// 按 Manage_Function_Info.FindColumns 为每个字段生成带标题的文本框
    /// </summary>
    public class MyFind : WebControl, INamingContainer
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public DataAccessLibrary DAL;

        /// <summary>
        /// 模块编号
        /// </summary>
        public string FunctionID;

        /// <summary>
        /// 每行的检索项目数量
        /// </summary>
        public int SetTDColumns = 4;

        /// <summary>
        /// Kept in creation order, so GetSearchWhere writes its conditions in the same order as the
        /// configured columns.
        /// </summary>
        private List<TextBox> boxes = new List<TextBox>();

        protected override void CreateChildControls()
        {
            string[] columns = DAL.ExecuteString("select FindColumns from Manage_Function_Info where FunctionID = " + FunctionID).Split(',');
            Table table = new Table();
            TableRow row = null;
            for (int i = 0; i < columns.Length; i++)
            {
                // Starts a new row every SetTDColumns cells: with 4 per row, 6 columns give one
                // row of 4 and one of 2. Because i starts at 0, row is always set before its first
                // use.
                if (i % SetTDColumns == 0)
                {
                    row = new TableRow();
                    table.Rows.Add(row);
                }
                TableCell cell = new TableCell();
                TextBox box = new TextBox();
                box.ID = "Txt_" + columns[i];
                cell.Controls.Add(new LiteralControl(columns[i] + "："));
                cell.Controls.Add(box);
                row.Cells.Add(cell);
                boxes.Add(box);
            }
            Controls.Add(table);
        }

        /// <summary>
        /// 生成检索条件：填了的字段 like '%值%'，用 and 连接，都没填时返回 ""
        /// </summary>
        public string GetSearchWhere()
        {
            EnsureChildControls();
            string where = "";
            foreach (TextBox box in boxes)
            {
                // 反斜杠在 MariaDB 的字符串和 like 中都是转义符，一个写成四个
                string value = box.Text.Trim().Replace("\\", "\\\\\\\\").Replace("'", "''");
                // Blank boxes add nothing. Substring(4) strips the Txt_ prefix, so Title = a'b
                // with Content blank gives Title like '%a''b%', and a second filled box is joined
                // with and.
                if (value.Length > 0)
                    where += (where.Length > 0 ? " and " : "") + box.ID.Substring(4) + " like '%" + value + "%'";
            }
            return where;
        }
    }
}
