namespace ZENDATO.Controls.Info
{
    /// <summary>
    /// 表单的操作类型
    /// </summary>
    public enum myFormControlKind
    {
        /// <summary>
        /// 增加
        /// </summary>
        Add = 1,

        /// <summary>
        /// 修改
        /// </summary>
        Modify = 2,

        /// <summary>
        /// 审核
        /// </summary>
        Audit = 3
    }
}
