/*
 * Two static helpers: an integer check built on int.TryParse, and an alert registered as a startup
 * script so it runs once the page has loaded.
 */
using System;
using System.Web;
using System.Web.UI;

namespace ZENDATO
{
    /// <summary>
    /// 公用函数
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// 是否是整数，null、"" 和文字都不是
        /// </summary>
        public static bool IsInt(string Value)
        {
            int i;
            return int.TryParse(Value, out i);
        }

        /// <summary>
        /// 页面载入后弹出提示信息
        /// </summary>
        public static void PageRegisterAlert(Page page, string Message)
        {
            // The message is also the script key, so registering the same message twice on one
            // page shows it once. JavaScriptStringEncode escapes quotes and line breaks, so any
            // text fits inside the quoted argument.
            page.ClientScript.RegisterStartupScript(typeof(Functions), Message, "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');", true);
        }
    }
}
