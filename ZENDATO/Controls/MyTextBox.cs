using System;
using System.Web.UI.WebControls;

namespace ZENDATO.Controls
{
    /// <summary>
    /// 文本框（MyTextBox）
    /// </summary>
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// 去掉前后空格的文本，不会是 null
        /// </summary>
        public string TextTrimNone
        {
            // Null becomes "" so callers can use Length without a check.
            get { return Text == null ? "" : Text.Trim(); }
        }
    }
}
