using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace LANRETO.Tests
{
    /// <summary>
    /// 以命令行的四个参数启动更新工具, 补丁由本机的 HTTP 服务提供; 不带参数时看它的窗口。
    /// </summary>
    public class UpdateTests
    {
        private static string makeAppFolder()
        {
            // A unique folder per call keeps tests from seeing each other's extracted files,
            // markers or database.
            string app = Path.Combine(Path.GetTempPath(), "lanreto_update_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(app);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                string ext = Path.GetExtension(file);
                // Only the tool's binaries, config and SQL scripts are copied.
                if (ext == ".dll" || ext == ".exe" || ext == ".config" || ext == ".sql")
                {
                    File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
                }
            }
            // 主程序的替身: 被更新工具按进程名启动时留下记号
            string main = Path.Combine(app, "TCReader");
            // The file has no extension, so starting a process by that name runs this script,
            // which writes started.txt beside itself.
            File.WriteAllText(main, "#!/bin/sh\necho started > \"$(dirname \"$0\")/started.txt\"\n");
            // File.WriteAllText creates a non-executable file, so without chmod the launch would
            // fail and no marker would appear.
            Process.Start("chmod", "+x \"" + main + "\"").WaitForExit();
            return app;
        }

        private static byte[] makePatch(string newerSql)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create))
                {
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry("patchfile.txt").Open()))
                    {
                        w.Write("patched");
                    }
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry("Update/SqlUpdate.xml").Open(), Encoding.UTF8))
                    {
                        // The 1.0.0 and 1.0.2 version blocks each insert a distinct category.
                        // newerSql lands inside the 1.0.2 block, after its valid insert.
                        w.Write("<root><version id=\"1.0.0\"><item sql=\"insert into booklocalcatalog (name) values ('旧版本分类')\"/></version>"
                            + "<version id=\"1.0.2\"><item sql=\"insert into booklocalcatalog (name) values ('新版本分类')\"/>" + newerSql + "</version></root>");
                    }
                }
                // Read only after the ZipArchive is disposed, because the archive's central
                // directory is written on dispose.
                return ms.ToArray();
            }
        }

        private static HttpListener serve(byte[] patch, out string url)
        {
            // Random.Next's upper bound is exclusive, so the port lies in 20000–39999.
            int port = new Random().Next(20000, 40000);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            url = "http://127.0.0.1:" + port + "/patch.zip";
            new Thread(() =>
            {
                try
                {
                    // Every request gets the whole patch, whatever its path. Disposing the
                    // listener makes GetContext throw, and the empty catch ends the thread.
                    while (listener.IsListening)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        ctx.Response.ContentLength64 = patch.Length;
                        ctx.Response.OutputStream.Write(patch, 0, patch.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static Process startUpdate(string app, string url)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "LANRETOUpdate.exe " + url + " 测试补丁 1.0.2 1.0.0");
            info.WorkingDirectory = app;
            info.UseShellExecute = false;
            // MONO_IOMAP=all lets Mono resolve paths regardless of case and backslash separators.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private static long countCategory(string app, string name)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Path.Combine(app, "LANRETO.db")))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand("select count(*) from booklocalcatalog where name=@name", conn);
                cmd.Parameters.AddWithValue("@name", name);
                return (long)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void UpdateUnpacksAppliesNewerSqlAndStartsMainProgram()
        {
            string app = makeAppFolder();
            string url;
            // The listener stays open until the tool has exited and is disposed afterwards.
            using (HttpListener listener = serve(makePatch(""), out url))
            {
                Process p = startUpdate(app, url);
                Assert.True(p.WaitForExit(60000), "更新工具没有结束");
            }
            Assert.Equal("patched", File.ReadAllText(Path.Combine(app, "patchfile.txt")));
            Assert.True(File.Exists(Path.Combine(app, "started.txt")), "主程序没有被启动");
            // The tool is told 1.0.2 over 1.0.0, so only the 1.0.2 insert should run: one
            // new-category row and no old-category row.
            Assert.Equal(1, countCategory(app, "新版本分类"));
            Assert.Equal(0, countCategory(app, "旧版本分类"));
        }

        [Fact]
        public void FailingStatementLeavesDatabaseAsItWas()
        {
            string app = makeAppFolder();
            string url;
            // The table notable does not exist, so this statement fails after the valid 1.0.2
            // insert. A zero count at the end shows that insert was undone too.
            using (HttpListener listener = serve(makePatch("<item sql=\"insert into notable (name) values ('x')\"/>"), out url))
            {
                Process p = startUpdate(app, url);
                try
                {
                    // 补丁解压后 SQL 随即执行; 失败时工具停在出错提示上, 不启动主程序
                    for (int i = 0; i < 300 && !File.Exists(Path.Combine(app, "patchfile.txt")); i++)
                    {
                        Thread.Sleep(200);
                    }
                    Assert.False(p.WaitForExit(5000), "更新失败时工具应停在出错提示上");
                }
                finally
                {
                    // Kill in finally so a tool stuck on its error prompt does not outlive the
                    // test.
                    if (!p.HasExited) p.Kill();
                }
            }
            Assert.True(File.Exists(Path.Combine(app, "patchfile.txt")));
            Assert.False(File.Exists(Path.Combine(app, "started.txt")));
            Assert.Equal(0, countCategory(app, "新版本分类"));
        }

        private static string run(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Reading all output before WaitForExit avoids blocking on a full stdout pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        //显示着的控件在屏幕上的位置: Mono 的每个控件是一个以其文字为名的 X 窗口
        private static Rectangle? shown(string text)
        {
            // Groups are 1 id, 2 width, 3 height, 4–5 absolute x,y. For `0x2a00005 "关闭": ("a" "b")
            // 75x23+10+20  +110+220`, \S+ consumes the relative "+10+20", giving a 75×23 box at
            // 110,220.
            Match m = Regex.Match(run("xwininfo", "-root -tree"), "(0x[0-9a-f]+) \"" + Regex.Escape(text) + "\": \\(.*\\)\\s+(\\d+)x(\\d+)\\S+\\s+\\+(-?\\d+)\\+(-?\\d+)");
            // A window that exists but is not IsViewable counts as not shown.
            if (!m.Success || !run("xwininfo", "-id " + m.Groups[1].Value).Contains("IsViewable")) return null;
            Func<int, int> n = i => int.Parse(m.Groups[i].Value);
            return new Rectangle(n(4), n(5), n(2), n(3));
        }

        //屏幕上这块地方红色的像素数
        private static int redPixels(Rectangle r)
        {
            int red = 0;
            using (Bitmap shot = new Bitmap(r.Width, r.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                }
                for (int x = 0; x < r.Width; x++)
                    for (int y = 0; y < r.Height; y++)
                    {
                        Color c = shot.GetPixel(x, y);
                        // (255,0,0) counts as red; (255,128,128) does not.
                        if (c.R > 200 && c.G < 80 && c.B < 80) red++;
                    }
            }
            return red;
        }

        [Fact]
        public void WithoutArgumentsShowsRedInvalidMessageAndCloseEndsIt()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "LANRETOUpdate.exe");
            info.WorkingDirectory = makeAppFolder();
            info.UseShellExecute = false;
            Process p = Process.Start(info);
            try
            {
                Rectangle? message = null;
                // Waits up to 150 × 200 ms = 30 s for the message to be visible with at least 50
                // red pixels.
                for (int i = 0; i < 150 && ((message = shown("参数无效,请从图创建筑规范中打开版本更新工具")) == null || redPixels(message.Value) < 50); i++)
                {
                    Thread.Sleep(200);
                }
                Assert.True(message.HasValue && redPixels(message.Value) >= 50, "没有显示红色的参数无效");
                Assert.NotNull(shown("确定"));
                Rectangle close = shown("关闭").Value;
                // Clicks the button's centre, e.g. 110 + 75/2 = 147, 220 + 23/2 = 231.
                run("xdotool", "mousemove " + (close.X + close.Width / 2) + " " + (close.Y + close.Height / 2) + " click 1");
                Assert.True(p.WaitForExit(10000), "关闭没有结束更新工具");
            }
            finally
            {
                if (!p.HasExited) p.Kill();
            }
        }
    }
}
