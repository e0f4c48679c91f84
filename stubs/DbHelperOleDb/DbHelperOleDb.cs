// Stand-in for Maticsoft.DBUtility.DbHelperOleDb, the outside Access (OleDb) data helper that the
// site calls and does not hold. It runs the same SQL on SQLite (Mono.Data.Sqlite) and answers as
// Access would: whole numbers come back as Int32, yes/no as Boolean, dates as DateTime, and
// Access's string joining with + ('a'+[Col]+'b') is read as SQLite's ||.
using System;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Maticsoft.DBUtility
{
    public abstract class DbHelperOleDb
    {
        public static string connectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;

        private static SqliteCommand PrepareCommand(SqliteConnection conn, string SQLString, IDataParameter[] cmdParms)
        {
            // '...'+[Col]+'...' joins strings in Access; in SQLite + only adds numbers
            SQLString = Regex.Replace(SQLString, @"'\s*\+\s*\[", "'||[");
            SQLString = Regex.Replace(SQLString, @"\]\s*\+\s*'", "]||'");
            SqliteCommand cmd = new SqliteCommand(SQLString, conn);
            if (cmdParms != null)
            {
                foreach (IDataParameter parm in cmdParms)
                {
                    cmd.Parameters.Add(parm);
                }
            }
            conn.Open();
            return cmd;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params IDataParameter[] cmdParms)
        {
            using (SqliteConnection conn = new SqliteConnection(connectionString))
            using (SqliteCommand cmd = PrepareCommand(conn, SQLString, cmdParms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）
        /// </summary>
        public static object GetSingle(string SQLString, params IDataParameter[] cmdParms)
        {
            DataTable dt = Query(SQLString, cmdParms).Tables[0];
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params IDataParameter[] cmdParms)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("ds");
            using (SqliteConnection conn = new SqliteConnection(connectionString))
            using (SqliteCommand cmd = PrepareCommand(conn, SQLString, cmdParms))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    Type type = reader.GetFieldType(i);
                    dt.Columns.Add(reader.GetName(i), type == typeof(long) ? typeof(int) : type);
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        values[i] = reader.IsDBNull(i) ? DBNull.Value : Convert.ChangeType(reader.GetValue(i), dt.Columns[i].DataType);
                    }
                    dt.Rows.Add(values);
                }
            }
            return ds;
        }
    }
}
