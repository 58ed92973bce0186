using System;

namespace ZENDATO.Controls.Pager
{
    /// <summary>
    /// 翻页事件的参数
    /// </summary>
    public class PageArgs : EventArgs
    {
    }
}
