/*
 * Wraps SQLite access so that each call opens its own connection, runs one command or one
 * transaction, and disposes everything before returning. Every public method takes the same static
 * lock, so database work in this process is serialized. The first call that finds no database file
 * creates it and runs schema.sql from the same directory before the requested command.
 * DoTransaction applies a list of statements all-or-nothing and reports failure through its out
 * message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace LANRETO
{
    /// <summary>
    /// 本地数据库操作, 两个程序共用。数据库文件在程序目录下, 不存在时按同目录的 schema.sql 建立。
    /// </summary>
    public class SQLiteDBHelper
    {
        /// <summary>
        /// The database sits next to the executable, and schema.sql is read from that same
        /// directory.
        /// </summary>
        public static string dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LANRETO.db");

        /// <summary>
        /// A single lock is shared by every public method, so at most one connection is open at a
        /// time within the process.
        /// </summary>
        private static readonly object dbLock = new object();

        private static SQLiteConnection OpenConnection()
        {
            // Existence must be checked before Open, because opening creates the file and the
            // check would then always see it.
            bool isNew = !File.Exists(dbPath);
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath);
            conn.Open();
            if (isNew)
            {
                // The whole schema.sql text runs as a single command on the new connection.
                using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dbPath), "schema.sql")), conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            // Passing null means the command has no parameters.
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }

        public static object ExecuteScalar(string sql)
        {
            return ExecuteScalar(sql, null);
        }

        public static object ExecuteScalar(string sql, SQLiteParameter[] parameters)
        {
            lock (dbLock)
            {
                using (SQLiteConnection conn = OpenConnection())
                using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
                {
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    return cmd.ExecuteScalar();
                }
            }
        }

        public static int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        public static int ExecuteNonQuery(string sql, SQLiteParameter[] parameters)
        {
            lock (dbLock)
            {
                using (SQLiteConnection conn = OpenConnection())
                using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
                {
                    // Returns the number of rows affected.
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        public static DataTable ExecuteDataTable(string sql)
        {
            return ExecuteDataTable(sql, null);
        }

        public static DataTable ExecuteDataTable(string sql, SQLiteParameter[] parameters)
        {
            lock (dbLock)
            {
                using (SQLiteConnection conn = OpenConnection())
                using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();
                    // A query with no matches yields a table that has its columns but zero rows.
                    adapter.Fill(dt);
                    return dt;
                }
            }
        }

        /// <summary>
        /// 在一个事务中执行全部语句, 任一出错则全部回滚, 错误信息放入 msg 并返回 false
        /// </summary>
        public static bool DoTransaction(List<string> sqls, out string msg)
        {
            // msg stays empty on success.
            msg = string.Empty;
            lock (dbLock)
            {
                using (SQLiteConnection conn = OpenConnection())
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        // Statements run in list order. An empty list commits nothing and returns
                        // true.
                        foreach (string sql in sqls)
                        {
                            // Each command is bound to tran, so every statement belongs to the one
                            // transaction.
                            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn, tran))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Undoes all earlier statements in the list. For example, if the third of
                        // three fails, the first two are rolled back as well.
                        tran.Rollback();
                        msg = ex.Message;
                        return false;
                    }
                }
            }
        }
    }
}
