/*
 * Shared helpers that the other files rely on. They cover lenient integer parsing, dated log files
 * and console lines, and query parameters built from the saved login. They also map server error
 * text to download states, pick book type icons, hash with MD5 and define the on-disk layout of
 * downloaded books. getBookDir, ExistBookFile and ExistBook build on one another, so a book counts
 * as local when book.mct exists in its folder under the storage root. changeNativeCount only posts
 * a refresh of the shelf tree to the UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LANRETO.Properties;

namespace LANRETO
{
    /// <summary>
    /// 通用工具方法
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Serializes directory creation and appends between threads of this process, so lines from
        /// different threads do not interleave in one file.
        /// </summary>
        private static readonly object logLock = new object();

        /// <summary>
        /// 转为整数,空值或无法转换时为0
        /// </summary>
        public static int StrToInt(object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return 0;
            }
            string str = obj.ToString().Trim();
            int result;
            // Plain integers take this path, e.g. " 12 " gives 12 after the Trim.
            if (int.TryParse(str, out result))
            {
                return result;
            }
            double d;
            // This fallback handles decimals and exponents using the invariant culture. "12.9"
            // gives 12 because the cast truncates toward zero, "-3.7" gives -3 and "1e3" gives
            // 1000. Values outside the int range, such as "3e10", and NaN fail the range check and
            // return 0.
            if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)
                && d >= int.MinValue && d <= int.MaxValue)
            {
                return (int)d;
            }
            return 0;
        }

        /// <summary>
        /// 写日志:追加一行到 程序目录/log/{name}_{日期}.log
        /// </summary>
        public static void writeLog(string name, string text)
        {
            try
            {
                string dir = Global.applicationPath + "/log/";
                lock (logLock)
                {
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    // The file name carries the day as yyyyMMdd, so each name starts a new file
                    // every day. UTF8Encoding(false) keeps a byte order mark out of newly created
                    // files.
                    File.AppendAllText(dir + name + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine, new UTF8Encoding(false));
                }
            }
            catch (Exception)
            {
                //日志失败不影响程序
            }
        }

        /// <summary>
        /// 控制台输出
        /// </summary>
        public static void consoleLog(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
        }

        /// <summary>
        /// 请求参数追加登录名和令牌
        /// </summary>
        public static string setParamData(string query)
        {
            // Both values are escaped, so spaces, '&' or '=' in them cannot break the query, and
            // null becomes an empty value. The given query is kept in front, e.g. "&act=x" becomes
            // "&act=x&logname=a&token=b". logpwd travels as the token parameter.
            return query + "&logname=" + Uri.EscapeDataString(Global.configModel.logname ?? "")
                + "&token=" + Uri.EscapeDataString(Global.configModel.logpwd ?? "");
        }

        /// <summary>
        /// 服务器错误信息对应的下载状态:6登录失效 7权限不足 10下载失败
        /// </summary>
        public static int getErrorState(string errorResult)
        {
            // Matching is by substring in this order: text containing 登录 gives 6 even if it also
            // contains 权限. Null or any other text gives 10.
            if (errorResult == null)
            {
                return 10;
            }
            if (errorResult.Contains("登录"))
            {
                return 6;
            }
            if (errorResult.Contains("权限"))
            {
                return 7;
            }
            return 10;
        }

        /// <summary>
        /// 书籍类型图标:1、2为pdf,4为图片,其余为文本
        /// </summary>
        public static Image getBookType(object typeid)
        {
            // typeid goes through StrToInt, so null or unparsable values become 0 and get the text
            // icon.
            switch (StrToInt(typeid))
            {
                case 1:
                case 2:
                    return Resources.book_type_pdf;
                case 4:
                    return Resources.book_type_img;
                default:
                    return Resources.book_type_txt;
            }
        }

        /// <summary>
        /// MD5(UTF-8),小写十六进制
        /// </summary>
        public static string MD5(string str)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // Null hashes as the empty string; "x2" writes two lowercase hex digits per byte,
                // giving 32 characters.
                byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in bytes)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 书籍目录:(存储目录或程序目录)/BookFile/book_{id}
        /// </summary>
        public static string getBookDir(object bookId)
        {
            // A null or empty file_path falls back to the program directory. The id is appended
            // with its ToString, so 5 gives root + "/BookFile/book_5".
            string root = string.IsNullOrEmpty(Global.configModel.file_path) ? Global.applicationPath : Global.configModel.file_path;
            return root + "/BookFile/book_" + bookId;
        }

        /// <summary>
        /// 书籍文件 book.mct 是否存在
        /// </summary>
        public static bool ExistBookFile(object bookId)
        {
            return File.Exists(getBookDir(bookId) + "/book.mct");
        }

        /// <summary>
        /// 书籍是否已在本地(同 ExistBookFile)
        /// </summary>
        public static bool ExistBook(object bookId)
        {
            return ExistBookFile(bookId);
        }

        /// <summary>
        /// 递归删除目录,目录不存在时不报错
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(path))
            {
                // Attributes are reset first because File.Delete throws on a read-only file.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            foreach (string dir in Directory.GetDirectories(path))
            {
                DeleteDirectory(dir);
            }
            // recursive is false because the files and subfolders are already gone; a file added
            // meanwhile would make this throw.
            Directory.Delete(path, false);
        }

        /// <summary>
        /// 书架分类数量改变(fromCid减少、toCid增加count本),refresh不为0时刷新书架分类树
        /// </summary>
        public static void changeNativeCount(int fromCid, int toCid, int count, int refresh)
        {
            if (refresh == 0)
            {
                return;
            }
            FormBookShelf shelf = FormBookShelf.instance;
            // BeginInvoke needs a live window handle, so a shelf form that is closed, disposed or
            // not yet shown is skipped.
            if (shelf != null && !shelf.IsDisposed && shelf.IsHandleCreated)
            {
                try
                {
                    // Queues refreshTree on the form's UI thread without waiting, so this can be
                    // called from a worker thread. The handle can still be destroyed between the
                    // check and this call, and that exception is logged.
                    shelf.BeginInvoke(new Action(() => shelf.refreshTree()));
                }
                catch (Exception ex)
                {
                    writeLog("changeNativeCount", ex.ToString());
                }
            }
        }
    }
}
