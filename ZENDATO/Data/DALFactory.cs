namespace ZENDATO.Data
{
    /// <summary>
    /// 数据访问类的工厂（DALFactory）
    /// </summary>
    public class DALFactory
    {
        /// <summary>
        /// 创建按 Web.config 连接数据库的数据访问类
        /// </summary>
        public static DataAccessLibrary CreateDAL()
        {
            // Every call gives a new instance with its own connection.
            return new DataAccessLibrary();
        }
    }
}
