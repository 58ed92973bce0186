namespace ZENDATO.Controls.Pager
{
    /// <summary>
    /// 翻页SQL语句的生成形式
    /// </summary>
    public enum PagerSQLKind
    {
        /// <summary>
        /// 连接排序代码ID分页法：先按排序取出本页的ID，再取出这些ID的记录
        /// </summary>
        TopSqlClass
    }
}
