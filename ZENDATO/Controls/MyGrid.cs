using System.Web.UI.WebControls;
using ZENDATO.Data;

namespace ZENDATO.Controls
{
    /// <summary>
    /// 数据列表控件（MyGrid），列按数据自动生成
    /// </summary>
    public class MyGrid : GridView
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public DataAccessLibrary DAL;

        /// <summary>
        /// 模块编号
        /// </summary>
        public string FunctionID;
    }
}
