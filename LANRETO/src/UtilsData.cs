/*
 * Looks up and edits rows in the shared in-memory tables by bookid. Also copies the sysconfig row
 * with sid=1 between SQLite and Global.configModel. findDataRow is the lookup used by the other
 * helpers and by the grid code. It locks the table so a download thread and the UI thread do not
 * change rows during the scan. loadConfig and updateConfig handle the same columns, so a setting
 * added to one must also be added to the other.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace LANRETO
{
    /// <summary>
    /// 内存数据表和配置的读写
    /// </summary>
    public static class UtilsData
    {
        /// <summary>
        /// 查找 bookid 等于 bookId 的行,没有时返回 null
        /// </summary>
        public static DataRow findDataRow(object bookId, DataTable table)
        {
            if (bookId == null || table == null)
            {
                return null;
            }
            // Matching is on trimmed text, so the int 5, "5" and " 5 " all match a bookid cell
            // holding 5, while "05" does not.
            string key = bookId.ToString().Trim();
            //下载线程和界面线程同时访问,按表加锁
            lock (table)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Reading a field of a Deleted row throws, so such rows are skipped along with
                    // Detached ones. The first live match is returned, so any later duplicate is
                    // never found.
                    if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                    {
                        continue;
                    }
                    if (Convert.ToString(row["bookid"]).Trim() == key)
                    {
                        return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 从表中移除 bookid 等于 bookId 的行
        /// </summary>
        public static void removeDataRow(object bookId, DataTable table)
        {
            if (table == null)
            {
                return;
            }
            // Holding the lock across both the find and the Remove keeps another thread from
            // changing the row in between. Re-entering the same lock inside findDataRow is allowed
            // by Monitor.
            lock (table)
            {
                DataRow row = findDataRow(bookId, table);
                if (row != null)
                {
                    // Rows.Remove takes the row out of the table at once, rather than marking it
                    // Deleted until AcceptChanges.
                    table.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// 设置下载列表(Global.downloadTable)中书籍的状态
        /// </summary>
        public static void setDownloadStateById(object bookId, int state)
        {
            // A book that is not in the download list is silently ignored.
            DataRow row = findDataRow(bookId, Global.downloadTable);
            if (row != null)
            {
                row["state"] = state;
            }
        }

        /// <summary>
        /// 读取 sysconfig 到 Global.configModel
        /// </summary>
        public static void loadConfig()
        {
            // Rows[0] throws if sysconfig has no row with sid=1.
            DataTable dt = SQLiteDBHelper.ExecuteDataTable("select * from sysconfig where sid=1", null);
            DataRow row = dt.Rows[0];
            Models.ConfigModel model = Global.configModel;
            // Convert.ToString turns DBNull into "", and StrToInt turns it into 0. So NULL columns
            // load as "" or 0, never as null.
            model.logname = Convert.ToString(row["logname"]);
            model.logpwd = Convert.ToString(row["logpwd"]);
            model.typeid = Utils.StrToInt(row["typeid"]);
            model.outofdate = Convert.ToString(row["outofdate"]);
            model.itemcount = Utils.StrToInt(row["itemcount"]);
            model.proxy_use_type = Utils.StrToInt(row["proxy_use_type"]);
            model.proxy_host = Convert.ToString(row["proxy_host"]);
            model.proxy_port = Utils.StrToInt(row["proxy_port"]);
            model.proxy_user_name = Convert.ToString(row["proxy_user_name"]);
            model.proxy_user_pwd = Convert.ToString(row["proxy_user_pwd"]);
            model.file_path = Convert.ToString(row["file_path"]);
            model.serviceQQ = Convert.ToString(row["serviceQQ"]);
        }

        /// <summary>
        /// 保存 Global.configModel 到 sysconfig
        /// </summary>
        public static void updateConfig()
        {
            Models.ConfigModel model = Global.configModel;
            string sql = "update sysconfig set logname=@logname,logpwd=@logpwd,typeid=@typeid,outofdate=@outofdate,itemcount=@itemcount," +
                "proxy_use_type=@proxy_use_type,proxy_host=@proxy_host,proxy_port=@proxy_port,proxy_user_name=@proxy_user_name," +
                "proxy_user_pwd=@proxy_user_pwd,file_path=@file_path,serviceQQ=@serviceQQ where sid=1";
            // Null strings are stored as "", so a save never writes NULL into these columns.
            // Parameters keep the values out of the SQL text.
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@logname", model.logname ?? ""),
                new SQLiteParameter("@logpwd", model.logpwd ?? ""),
                new SQLiteParameter("@typeid", model.typeid),
                new SQLiteParameter("@outofdate", model.outofdate ?? ""),
                new SQLiteParameter("@itemcount", model.itemcount),
                new SQLiteParameter("@proxy_use_type", model.proxy_use_type),
                new SQLiteParameter("@proxy_host", model.proxy_host ?? ""),
                new SQLiteParameter("@proxy_port", model.proxy_port),
                new SQLiteParameter("@proxy_user_name", model.proxy_user_name ?? ""),
                new SQLiteParameter("@proxy_user_pwd", model.proxy_user_pwd ?? ""),
                new SQLiteParameter("@file_path", model.file_path ?? ""),
                new SQLiteParameter("@serviceQQ", model.serviceQQ ?? "")
            };
            // Only the row with sid=1 is updated; if it is missing, nothing changes and no error
            // is raised.
            SQLiteDBHelper.ExecuteNonQuery(sql, parameters);
        }
    }
}
