/*
 * Runs a SQL text through SqlClient and returns the rows as a DataTable, using a connection string
 * that each thread sets for itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TOOL
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class DBClass
    {
        public DBClass()
        {
        }
        /// <summary>
        /// 连接字符串，调用前由调用方在本线程设置（每个线程各有一份，并发请求互不覆盖）
        /// </summary>
        [ThreadStatic]
        public static string connString = "";

        /// <summary>
        /// 执行SQL语句，返回数据表
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string sql)
        {
            DataTable dt = new DataTable();
            // The ThreadStatic initializer runs only once, on the thread that first touches the
            // type, so any other thread sees null until it sets connString.
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
                adapter.Fill(dt);
            }
            return dt;
        }
    }
}
