using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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

        public static T Invoke<T>(Func<T> func)
        {
            if (marshal == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    marshal = new Control();
                    marshal.CreateControl();
                    IntPtr handle = marshal.Handle;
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
