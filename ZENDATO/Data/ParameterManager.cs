/*
 * Holds the provider-specific parameters that DataAccessLibrary attaches to every command until
 * ClearParameter is called. Parameters are created through the connection's own provider factory,
 * so their type matches the command they join. The indexer scans the list and returns the first
 * name that matches, so after the same name is added twice, both are sent but only the earlier one
 * is reachable by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ZENDATO.Data
{
    /// <summary>
    /// 命令参数的管理（ParameterManager）
    /// </summary>
    public class ParameterManager
    {
        private DbProviderFactory factory;

        /// <summary>
        /// 随每个命令提交的参数
        /// </summary>
        public List<DbParameter> Parameters = new List<DbParameter>();

        public ParameterManager(DbProviderFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// 清除全部参数
        /// </summary>
        public void ClearParameter()
        {
            Parameters.Clear();
        }

        /// <summary>
        /// 增加一个字符串输入参数
        /// </summary>
        public void AddNewInParameter(string Name, string Value, int Size)
        {
            AddNewInParameter<string>(Name, Value);
            // Looks the parameter up again by name to set its size. If that name was already in
            // the list, the size is set on the older parameter.
            this[Name].Size = Size;
        }

        /// <summary>
        /// 增加一个输入参数
        /// </summary>
        public void AddNewInParameter<T>(string Name, T Value)
        {
            DbParameter p = factory.CreateParameter();
            p.ParameterName = Name;
            // The value is stored as given; MyForm passes DBNull.Value when it wants a database
            // null.
            p.Value = Value;
            Parameters.Add(p);
        }

        /// <summary>
        /// 增加一个输出参数
        /// </summary>
        public void AddNewOutParameter(string Name, DbType Type)
        {
            DbParameter p = factory.CreateParameter();
            p.ParameterName = Name;
            p.DbType = Type;
            // Output parameters take a type but no value; after the command runs they can be found
            // through the indexer.
            p.Direction = ParameterDirection.Output;
            Parameters.Add(p);
        }

        /// <summary>
        /// 按名称取参数，没有时返回 null
        /// </summary>
        public DbParameter this[string Name]
        {
            get
            {
                // The comparison is exact and case-sensitive, and must include the @ if the
                // parameter was added with one.
                foreach (DbParameter p in Parameters)
                    if (p.ParameterName == Name)
                        return p;
                return null;
            }
        }
    }
}
