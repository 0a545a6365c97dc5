using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// 测试依次执行: 与界面同时启动子进程时, Mono 的 libgdiplus 偶尔在测量文字时崩溃
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANRETO.Tests
{
    /// <summary>
    /// 主程序测试的共同环境: 新建的本地数据库、临时程序目录、本机端口上的内容服务器替身(数据为副本)。
    /// 主程序的状态是静态的, 所以用到它的测试都在集合 "app" 中依次执行。
    /// </summary>
    public class AppFixture : IDisposable
    {
        public readonly string appDir;
        public readonly string dataDir;
        public readonly string serverUrl;
        private readonly Process server;
        //显示着的主窗体, 各测试经它的按钮打开程序的窗体
        public readonly FormMain main;

        public AppFixture()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            appDir = Path.Combine(Path.GetTempPath(), "lanreto_app_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(appDir);
            dataDir = Path.Combine(appDir, "serverdata");
            copyFolder(Path.Combine(baseDir, "../../../../stubs/ContentServer/data"), dataDir);

            int port = new Random().Next(20000, 40000);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(baseDir, "ContentServer.exe") + "\" " + port + " \"" + dataDir + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            server = Process.Start(info);
            server.StandardOutput.ReadLine();
            serverUrl = "http://127.0.0.1:" + port;

            SQLiteDBHelper.dbPath = Path.Combine(appDir, "LANRETO.db");
            File.Copy(Path.Combine(baseDir, "schema.sql"), Path.Combine(appDir, "schema.sql"));
            Global.applicationPath = appDir;
            ServiceDataCore.server_domain = serverUrl;
            FormStart.loadAppData();
            main = UiThread.Invoke(() => { FormMain f = new FormMain(true); f.Show(); return f; });
        }

        private const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        //窗体的(私有)字段
        public static T get<T>(object o, string name) => (T)o.GetType().GetField(name, own).GetValue(o);

        //在界面线程上调用窗体的(私有)方法
        public static object call(object o, string name, params object[] args) => UiThread.Invoke(() => o.GetType().GetMethod(name, own).Invoke(o, args));

        public static void click(object form, string button) => UiThread.Invoke(() => get<Button>(form, button).PerformClick());

        public static string text(object form, string control) => UiThread.Invoke(() => get<Control>(form, control).Text);

        public static void set(object form, string control, string value) => UiThread.Invoke(() => get<Control>(form, control).Text = value);

        public static DataGridViewCellMouseEventArgs mouse(int col, int row, int x) => new DataGridViewCellMouseEventArgs(col, row, x, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

        //表格一列的文字(操作列为左侧按钮文字)
        public static string[] column(DataGridView grid, int col) => UiThread.Invoke(() => grid.Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells[col] is LANRETO.Custom.DataGridViewActionButtonCell a ? a.textModify : Convert.ToString(r.Cells[col].Value)).ToArray());

        //等待程序打开(并显示)的窗口
        public static T opened<T>(string what) where T : Form
        {
            T form = null;
            waitFor(() => (form = UiThread.Invoke(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null, what);
            return form;
        }

        private static void copyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                copyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        /// <summary>
        /// 以用户 demo 登录(与 FrmLogin 相同的请求), 令牌存入配置
        /// </summary>
        public void login()
        {
            Global.configModel.logname = "demo";
            string xml = ServiceDataCore.getWebResponseDataStr(Utils.setParamData("&act=checklogin&logpwd=" + Utils.MD5("123456")));
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            Global.configModel.logpwd = doc.SelectSingleNode("root/userstatus").Attributes["token"].Value;
            Global.isLogin = true;
        }

        /// <summary>
        /// 收藏列表中按钮"下载"之后的下载: 与 FormBookMark.clickDownloadBtn 一样写入下载列表并排入下载队列
        /// </summary>
        public void queueDownload(int bookId, int typeId)
        {
            SQLiteDBHelper.ExecuteNonQuery("insert into downloadlist (catalogid,version,updatedate,state,name,bookid,typeid,ccatalogid,size,createdate) values (37,'2018版',@now,0,@name,@bookid,@typeid,1,'1M',@now)",
                new SQLiteParameter[] { new SQLiteParameter("@now", DateTime.Now), new SQLiteParameter("@name", "书" + bookId), new SQLiteParameter("@bookid", bookId), new SQLiteParameter("@typeid", typeId) });
            Global.downloadTable.Rows.Add(SQLiteDBHelper.ExecuteDataTable("select * from downloadlist where bookid=@bookid", new SQLiteParameter[] { new SQLiteParameter("@bookid", bookId) }).Rows[0].ItemArray);
            Global.queuePool.AddThreadQueue(bookId);
        }

        /// <summary>
        /// 下载一本书直到完成(书籍进入本地书籍表)
        /// </summary>
        public void downloadBook(int bookId, int typeId)
        {
            if (UtilsData.findDataRow(bookId, Global.nativeBookTable) != null) return;
            queueDownload(bookId, typeId);
            waitFor(() => UtilsData.findDataRow(bookId, Global.nativeBookTable) != null, "书籍 " + bookId + " 下载完成");
        }

        /// <summary>
        /// 等待条件成立, 超时则失败
        /// </summary>
        public static void waitFor(Func<bool> condition, string what, int seconds = 30)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (condition()) return;
                Thread.Sleep(100);
            }
            Assert.True(condition(), "超时: " + what);
        }

        public void Dispose()
        {
            try { server.Kill(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// 界面线程: 在自己的 STA 线程上运行消息循环, 测试经 Invoke 在其上建立和操作窗体
    /// </summary>
    public static class UiThread
    {
        private static Control marshal;

        /// <summary>
        /// 程序弹出的消息框文字; 消息框由 answer 给出的按钮关闭
        /// </summary>
        public static readonly List<string> messages = new List<string>();
        public static Func<string, DialogResult> answer = text => DialogResult.OK;
        private static readonly HashSet<Form> answered = new HashSet<Form>();

        private static void answerMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name != "MessageBoxForm" || answered.Contains(form)) continue;
                answered.Add(form);
                string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                lock (messages) messages.Add(text);
                DialogResult result = answer(text);
                form.BeginInvoke(new Action(() => form.DialogResult = result));
            }
        }

        /// <summary>
        /// 等待一条含 part 的消息框, 返回其文字
        /// </summary>
        public static string waitMessage(string part)
        {
            string found = null;
            AppFixture.waitFor(() => { lock (messages) found = messages.FirstOrDefault(m => m.Contains(part)); return found != null; }, "消息框: " + part);
            lock (messages) messages.Remove(found);
            return found;
        }

        /// <summary>
        /// 在界面线程上排入操作, 不等它结束(用于打开模态对话框)
        /// </summary>
        public static void Post(Action action)
        {
            Invoke(() => { marshal.BeginInvoke(action); });
        }

        public static T Invoke<T>(Func<T> func)
        {
            if (marshal == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    //界面线程的异常如同程序中一样交给 Program 的处理方法(弹出消息框)
                    Application.ThreadException += (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler),
                        typeof(FormMain).Assembly.GetType("LANRETO.Program").GetMethod("MainUIThreadExceptionHandler"));
                    marshal = new Control();
                    marshal.CreateControl();
                    IntPtr handle = marshal.Handle;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 200;
                    timer.Tick += answerMessageBoxes;
                    timer.Start();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }
            return (T)marshal.Invoke(func);
        }

        public static void Invoke(Action action)
        {
            Invoke<object>(() => { action(); return null; });
        }
    }
}
