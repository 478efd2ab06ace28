using System.Data;
using System.Data.SQLite;

namespace DBUtility
{
    /// <summary>
    /// 数据访问类: runs SQL text on the SQLite database of one connection string, opening a
    /// connection per call.
    /// </summary>
    public class DbHelperSQLite
    {
        private readonly string connectionString;

        public DbHelperSQLite(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public int ExecuteSql(string SQLString)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(SQLString, connection))
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回SQLiteDataReader. The connection stays open until the caller closes
        /// the reader. A missing table or a file that is not a database throws.
        /// </summary>
        public SQLiteDataReader ExecuteReader(string strSQL)
        {
            SQLiteConnection connection = new SQLiteConnection(connectionString);
            SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
            try
            {
                connection.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）: the first column of the first row as
        /// SQLite gives it (count(*) is an Int64), null when there is no row.
        /// </summary>
        public object GetSingle(string SQLString)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(SQLString, connection))
            {
                connection.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
