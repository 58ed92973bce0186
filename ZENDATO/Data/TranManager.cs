/*
 * Starts, commits and rolls back a transaction on the connection of the DataAccessLibrary it was
 * created for. It does this by setting that object's Transaction field: Execute attaches it to
 * every command, and while it is set Execute leaves the connection open. Commit and rollback both
 * go through TranEnd, which does nothing when no transaction is open. Otherwise TranEnd clears
 * Transaction and closes the connection, even when ending the transaction fails.
 */
using System;
using System.Data;

namespace ZENDATO.Data
{
    /// <summary>
    /// 事务的管理（TranManager）
    /// 事务中的命令共用一个连接，事务结束时关闭连接
    /// </summary>
    public class TranManager
    {
        private DataAccessLibrary dal;

        public TranManager(DataAccessLibrary dal)
        {
            this.dal = dal;
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public void TranBegin()
        {
            try
            {
                // Open throws if the connection is already open, for example when a transaction is
                // begun twice. The error is only recorded in ErrorMessage, and Transaction keeps
                // its earlier value.
                dal.Connection.Open();
                dal.Transaction = dal.Connection.BeginTransaction();
            }
            catch (Exception ex)
            {
                dal.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void TranCommit()
        {
            TranEnd(true);
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void TranRollBack()
        {
            TranEnd(false);
        }

        private void TranEnd(bool commit)
        {
            if (dal.Transaction == null)
                return;
            try
            {
                if (commit)
                    dal.Transaction.Commit();
                else
                    dal.Transaction.Rollback();
            }
            catch (Exception ex)
            {
                dal.ErrorMessage = ex.Message;
            }
            // Cleared even after a failed commit, so later commands do not run against a finished
            // transaction.
            dal.Transaction = null;
            dal.Connection.Close();
        }
    }
}
