/*
 * Checks the data access object's contract. Parameters added through ParameterManager feed stored
 * procedure calls and the generated insert and update statements. Failures come back through
 * ErrorMessage and empty or null results, not as exceptions. A transaction begun with TranManager
 * is undone when a later command fails. Parameters stay on the object between calls, so the tests
 * clear them before running a plain query.
 */
using System;
using System.Data;
using Xunit;
using ZENDATO.Data;

namespace ZENDATO.Tests
{
    /// <summary>
    /// 数据访问类的规则
    /// </summary>
    public class DataAccessLibraryTest
    {
        /// <summary>
        /// xUnit creates a new test class instance for each test, so this object and its parameters
        /// are not shared between tests.
        /// </summary>
        private DataAccessLibrary dal = DALFactory.CreateDAL();

        [Fact]
        public void ProcedureWithOutParameterAndTextCommand()
        {
            dal.ParameterManager.AddNewInParameter("@Title", "储存过程", 50);
            dal.ParameterManager.AddNewInParameter<string>("@Content", "内容");
            dal.ParameterManager.AddNewInParameter<DateTime>("@AddedDate", DateTime.Now);
            dal.ParameterManager.AddNewInParameter<int>("@Hits", 7);
            // The procedure fills this output parameter, and it is read back after
            // ExecuteNonQuery.
            dal.ParameterManager.AddNewOutParameter("@NewsID", DbType.Int32);
            dal.ExecuteNonQuery("Proc_News_Mod");
            string id = dal.ParameterManager["@NewsID"].Value.ToString();
            Assert.Equal("", dal.ErrorMessage);
            Assert.Equal(1, dal.ExecuteRowCount);

            // Without this, the select would run with the procedure's parameters still attached.
            dal.ParameterManager.ClearParameter();
            Assert.Equal(new string[] { "储存过程", "7" }, dal.ExecuteStringsBySingleRow("select Title, Hits from News_NewsInfo where NewsID = " + id));
        }

        [Fact]
        public void InsertAndUpdateFromParameters()
        {
            dal.ParameterManager.AddNewInParameter("@Title", "新增", 50);
            dal.ParameterManager.AddNewInParameter<int>("@Hits", 1);
            // The insert is built from the parameters currently held, and the new key is returned
            // as a string.
            string id = dal.InsertData("News_NewsInfo");
            Assert.Equal(1, dal.ExecuteRowCount);

            // The value is changed in place, so the update reuses the same parameter set, with
            // @Hits still in it.
            dal.ParameterManager["@Title"].Value = "修改";
            dal.UpdateData("News_NewsInfo", "NewsID = " + id);
            Assert.Equal(1, dal.ExecuteRowCount);
            dal.ParameterManager.ClearParameter();
            Assert.Equal("修改", dal.ExecuteString("select Title from News_NewsInfo where NewsID = " + id));
        }

        [Fact]
        public void ErrorGoesToErrorMessage()
        {
            Assert.Null(dal.ExecuteFillDataTable("select * from No_Such_Table"));
            // The failing query returns null rather than throwing, and the error text names the
            // table.
            Assert.Contains("No_Such_Table", dal.ErrorMessage);
            Assert.Empty(dal.ExecuteStringsByColumns("select * from No_Such_Table"));
            Assert.Null(dal.ExecuteString("select Title from News_NewsInfo where NewsID = -1"));
            // ErrorMessage is reset by each call: after the earlier failures, a successful query
            // that matches no row leaves it empty.
            Assert.Equal("", dal.ErrorMessage);
        }

        [Fact]
        public void FailedCommandRollsBackTransaction()
        {
            dal.ParameterManager.AddNewInParameter("@Title", "事务", 50);
            string id = dal.InsertData("News_NewsInfo");
            dal.ParameterManager.ClearParameter();
            dal.TranManager.TranBegin();
            dal.ExecuteNonQuery("delete from News_NewsInfo where NewsID = " + id);
            Assert.Equal(1, dal.ExecuteRowCount);
            dal.ExecuteNonQuery("delete from No_Such_Table");
            Assert.NotEqual("", dal.ErrorMessage);
            // The row still exists, so the failed command rolled back the delete that had reported
            // one affected row inside the same transaction.
            Assert.True(dal.ExecuteExists("select 1 from News_NewsInfo where NewsID = " + id));
        }
    }
}
