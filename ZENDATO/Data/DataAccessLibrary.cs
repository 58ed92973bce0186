/*
 * Runs SQL text or stored procedures on one configured ADO.NET connection. Every public query
 * method passes a delegate to the private Execute method, which does the shared work. Execute
 * resets ErrorMessage and ExecuteRowCount, attaches the current transaction and every parameter
 * held in ParameterManager, and opens the connection if needed. If the delegate throws, Execute
 * records the message, rolls back any open transaction and returns null. The connection,
 * transaction and parameter list are shared by all calls on one instance, so parameters must be
 * cleared between unrelated commands. InsertData and UpdateData build their column lists from the
 * parameter names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace ZENDATO.Data
{
    /// <summary>
    /// 数据访问类（DataAccessLibrary）
    /// 连接字符串和数据提供程序取自 Web.config 的 ZENDATO 连接
    /// 
    /// 没有空格的命令文本当作储存过程的名称
    /// 参数在 ClearParameter 之前随每个命令一起提交
    /// 发生异常时不抛出，异常信息写入 ErrorMessage，读取的方法返回 null 或空
    /// 事务中的命令发生异常时回滚事务
    /// 不在事务中时，每个命令打开并关闭一次连接
    /// </summary>
    public class DataAccessLibrary : IDisposable
    {
        /// <summary>
        /// 对命令的处理
        /// </summary>
        private delegate object CommandWork(DbCommand cmd);

        /// <summary>
        /// 数据库连接
        /// </summary>
        internal DbConnection Connection;

        /// <summary>
        /// 当前的事务，没有事务时为 null
        /// </summary>
        internal DbTransaction Transaction;

        /// <summary>
        /// 参数管理
        /// </summary>
        public ParameterManager ParameterManager;

        /// <summary>
        /// 事务管理
        /// </summary>
        public TranManager TranManager;

        /// <summary>
        /// 最后一个命令的异常信息，成功时为 ""
        /// </summary>
        public string ErrorMessage = "";

        /// <summary>
        /// 最后一个命令影响的记录数
        /// </summary>
        public int ExecuteRowCount;

        /// <summary>
        /// Throws if the ZENDATO connection string is missing, because setting is then null, or if
        /// its provider name is not registered. The same factory is passed to ParameterManager, so
        /// parameters match the connection's provider.
        /// </summary>
        public DataAccessLibrary()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ZENDATO"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            Connection = factory.CreateConnection();
            Connection.ConnectionString = setting.ConnectionString;
            ParameterManager = new ParameterManager(factory);
            TranManager = new TranManager(this);
        }

        /// <summary>
        /// 执行命令，处理异常，在事务外关闭连接
        /// </summary>
        private object Execute(string SQL, CommandWork work)
        {
            // Reset first, so a value left by an earlier command never survives into a successful
            // one.
            ErrorMessage = "";
            ExecuteRowCount = 0;
            DbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = SQL;
            // Command text with no space after trimming, such as a bare procedure name, runs as a
            // stored procedure. Text like "select 1" contains a space and stays plain text.
            if (SQL.Trim().IndexOf(' ') < 0)
                cmd.CommandType = CommandType.StoredProcedure;
            cmd.Transaction = Transaction;
            // The same parameter objects serve every command. They are removed again in finally so
            // they can be added to the next command.
            foreach (DbParameter p in ParameterManager.Parameters)
                cmd.Parameters.Add(p);
            try
            {
                // Inside a transaction the connection is already open from TranBegin and is
                // reused.
                if (Connection.State != ConnectionState.Open)
                    Connection.Open();
                return work(cmd);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                // A failed command inside a transaction rolls back and ends the whole transaction,
                // so later commands run with no transaction.
                if (Transaction != null)
                    TranManager.TranRollBack();
                return null;
            }
            finally
            {
                cmd.Parameters.Clear();
                // Outside a transaction, every command closes the connection when it finishes,
                // whether it succeeded or failed.
                if (Transaction == null)
                    Connection.Close();
            }
        }

        /// <summary>
        /// 返回第一行第一列的值，没有记录时返回 null
        /// </summary>
        public string ExecuteString(string SQL)
        {
            // ExecuteScalar gives null when there is no row and DBNull when the value is null.
            // DBNull becomes an empty string here, so null means only "no row" or an error.
            object value = Execute(SQL, delegate(DbCommand cmd) { return cmd.ExecuteScalar(); });
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// 返回第一行的各列的值，没有记录时返回 null
        /// </summary>
        public string[] ExecuteStringsBySingleRow(string SQL)
        {
            // Each column goes through ToString, so a null column gives an empty string. null is
            // returned both when there is no row and on an error.
            return (string[])Execute(SQL, delegate(DbCommand cmd)
            {
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    string[] values = new string[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = reader[i].ToString();
                    return values;
                }
            });
        }

        /// <summary>
        /// 返回各行第一列的值，没有记录时返回空数组
        /// </summary>
        public string[] ExecuteStringsByColumns(string SQL)
        {
            // The list is filled inside the delegate, so after an error midway through, the rows
            // already read are still returned. ErrorMessage is the only sign of the failure.
            List<string> values = new List<string>();
            Execute(SQL, delegate(DbCommand cmd)
            {
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        values.Add(reader[0].ToString());
                }
                return null;
            });
            return values.ToArray();
        }

        /// <summary>
        /// 是否有记录
        /// </summary>
        public bool ExecuteExists(string SQL)
        {
            // A row whose first column is null still counts as existing, because ExecuteString
            // returns an empty string for it.
            return ExecuteString(SQL) != null;
        }

        /// <summary>
        /// 返回第一个结果集，异常时返回 null
        /// </summary>
        public DataTable ExecuteFillDataTable(string SQL)
        {
            DataSet ds = ExecuteFillDataSet(SQL);
            // Only the first result set is returned. null means an error, while an empty result is
            // a table with no rows.
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>
        /// 返回全部结果集，异常时返回 null
        /// </summary>
        public DataSet ExecuteFillDataSet(string SQL)
        {
            return (DataSet)Execute(SQL, delegate(DbCommand cmd)
            {
                DataSet ds = new DataSet();
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    // DataTable.Load moves the reader to the next result set and closes it after
                    // the last one, so the loop adds one table per result set.
                    do
                        ds.Tables.Add().Load(reader);
                    while (!reader.IsClosed);
                }
                return ds;
            });
        }

        /// <summary>
        /// 执行命令，影响的记录数写入 ExecuteRowCount
        /// </summary>
        public void ExecuteNonQuery(string SQL)
        {
            Execute(SQL, delegate(DbCommand cmd)
            {
                ExecuteRowCount = cmd.ExecuteNonQuery();
                return null;
            });
        }

        /// <summary>
        /// 按参数增加一条记录，参数名去掉 @ 就是字段名
        /// </summary>
        /// <returns>新记录的ID，异常时返回 null</returns>
        public string InsertData(string TableName)
        {
            // Each parameter @Name adds column Name and placeholder @Name. With @Title and @Hits
            // this gives insert into T (Title,Hits) values (@Title,@Hits). With no parameters,
            // Substring(1) throws on the empty strings.
            string columns = "";
            string values = "";
            foreach (DbParameter p in ParameterManager.Parameters)
            {
                columns += "," + p.ParameterName.TrimStart('@');
                values += "," + p.ParameterName;
            }
            // LAST_INSERT_ID belongs to the connection, and outside a transaction the connection
            // is closed after every command. That is why the insert and the select of the new key
            // and row count are sent as one command text.
            string[] result = ExecuteStringsBySingleRow("insert into " + TableName + " (" + columns.Substring(1) + ") values (" + values.Substring(1) + "); select LAST_INSERT_ID(), ROW_COUNT()");
            if (result == null)
                return null;
            // result[1] is the insert's row count; it replaces the 0 that Execute set.
            ExecuteRowCount = int.Parse(result[1]);
            return result[0];
        }

        /// <summary>
        /// 按参数修改满足条件的记录，参数名去掉 @ 就是字段名
        /// </summary>
        public void UpdateData(string TableName, string Where)
        {
            string columns = "";
            foreach (DbParameter p in ParameterManager.Parameters)
                columns += "," + p.ParameterName.TrimStart('@') + "=" + p.ParameterName;
            ExecuteNonQuery("update " + TableName + " set " + columns.Substring(1) + " where " + Where);
        }

        /// <summary>
        /// 回滚未完成的事务，关闭连接
        /// </summary>
        public void Dispose()
        {
            // TranRollBack does nothing when no transaction is open, so disposing after a commit
            // only closes the connection.
            TranManager.TranRollBack();
            Connection.Close();
        }
    }
}
