using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANRETO.Tests.AppFixture;

namespace LANRETO.Tests
{
    /// <summary>
    /// 账号与设置: 登录、注册、扫码登录、用户中心、网络测试、存储目录, 经各窗体自己的按钮处理
    /// </summary>
    [Collection("app")]
    public class AccountSettingsTests : IDisposable
    {
        private readonly AppFixture app;
        private readonly FormMain main;
        private readonly Dictionary<PropertyInfo, object> saved;
        private readonly bool savedLogin = Global.isLogin;
        private readonly string savedDomain = ServiceDataCore.server_domain;

        public AccountSettingsTests(AppFixture app)
        {
            this.app = app;
            saved = Global.configModel.GetType().GetProperties().ToDictionary(p => p, p => p.GetValue(Global.configModel));
            UiThread.answer = text => DialogResult.OK;
            lock (UiThread.messages) UiThread.messages.Clear();
            main = app.main;
        }

        //恢复配置和登录状态
        public void Dispose()
        {
            foreach (var p in saved) p.Key.SetValue(Global.configModel, p.Value);
            UtilsData.updateConfig();
            Global.isLogin = savedLogin;
            ServiceDataCore.server_domain = savedDomain;
        }

        //调用窗体的按钮处理方法
        private static void press(object form, string handler)
        {
            call(form, handler, null, EventArgs.Empty);
        }

        private static T show<T>(Func<T> create) where T : Form
        {
            return UiThread.Invoke(() => { T f = create(); f.Show(); return f; });
        }

        private FrmLogin login(int source, string name, string pwd)
        {
            FrmLogin frm = show(() => new FrmLogin(source, main));
            set(frm, "TxtUsername", name);
            set(frm, "TxtPwd", pwd);
            press(frm, "dSkinButton3_Click");
            return frm;
        }

        [Fact]
        public void LoginRefusesEmptyPasswordAndShowsServerErrorForWrongOne()
        {
            Global.isLogin = false;
            FrmLogin empty = login(3, "demo", "");
            UiThread.waitMessage("用户名或密码不能为空");
            FrmLogin wrong = login(3, "demo", "wrong");
            UiThread.waitMessage("用户名或密码错误");
            Assert.False(Global.isLogin);
            UiThread.Invoke(() => { empty.Close(); wrong.Close(); });
        }

        [Fact]
        public void LoginStoresAccountAndShowsUserCenter()
        {
            Global.isLogin = false;
            FrmLogin frm = login(1, "demo", "123456");
            Form center = null;
            AppFixture.waitFor(() => (center = UiThread.Invoke(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "用户中心"))) != null, "用户中心");
            string info = UiThread.Invoke(() => center.Controls.OfType<Label>().First().Text);
            UiThread.Invoke(() => center.Controls.OfType<Button>().First(b => b.Text == "关闭").PerformClick());
            Assert.Contains("用户名: demo", info);
            AppFixture.waitFor(() => UiThread.Invoke(() => frm.IsDisposed), "登录窗体关闭");
            Assert.True(Global.isLogin);
            Assert.Equal("demo", text(main, "btn_login"));
            DataRow row = SQLiteDBHelper.ExecuteDataTable("select * from sysconfig where sid=1").Rows[0];
            Assert.Equal("demo", row["logname"]);
            Assert.NotEqual("", Global.configModel.logpwd);
            Assert.Equal(Global.configModel.logpwd, row["logpwd"]);
        }

        [Fact]
        public void RegisteredUserIsLoggedIn()
        {
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FrmLogin frm = show(() => new FrmLogin(3, main));
            FrmReg reg = show(() => new FrmReg(frm, 1));
            set(reg, "TxtUsername", name);
            set(reg, "TxtPwd", "abc123");
            set(reg, "TxtPwd2", "abc124");
            press(reg, "btn_reg_Click");
            UiThread.waitMessage("两次输入的密码不一致");
            set(reg, "TxtPwd2", "abc123");
            press(reg, "btn_reg_Click");
            AppFixture.waitFor(() => text(main, "btn_login") == name, "主窗体显示新用户");
            Assert.True(Global.isLogin);
        }

        [Fact]
        public void ScanCodeLoginCompletesAfterConfirm()
        {
            Global.isLogin = false;
            FrmLogin frm = show(() => new FrmLogin(3, main));
            FormWXLogin wx = show(() => new FormWXLogin(frm, 1));
            string ticket = null;
            AppFixture.waitFor(() => !string.IsNullOrEmpty(ticket = UiThread.Invoke(() => get<string>(wx, "ticket"))), "票据");
            Assert.False(Global.isLogin);
            using (WebClient web = new WebClient())
            {
                web.DownloadString(app.serverUrl + "/wxconfirm?ticket=" + ticket + "&logname=demo");
            }
            AppFixture.waitFor(() => Global.isLogin && text(main, "btn_login") == "demo", "扫码登录完成");
            AppFixture.waitFor(() => UiThread.Invoke(() => wx.IsDisposed && frm.IsDisposed), "窗体关闭");
        }

        private FrmSetting setting(int proxyType, string host, string port)
        {
            FrmSetting frm = show(() => new FrmSetting());
            UiThread.Invoke(() => get<ComboBox>(frm, "skinComboBox1").SelectedIndex = proxyType);
            set(frm, "dSkinTextBox1", host);
            set(frm, "dSkinTextBox2", port);
            return frm;
        }

        [Fact]
        public void NetworkTestSucceedsDirectAndFails1002ThroughClosedProxy()
        {
            FrmSetting frm = setting(0, "", "");
            press(frm, "dSkinButton3_Click");
            UiThread.waitMessage("网络连接测试成功");
            //回环地址不经代理(.NET的规则), 所以用一个不解析的名字: 经代理时连不上代理端口(ConnectFailure), 不经代理时才会是名字解析失败
            ServiceDataCore.server_domain = savedDomain.Replace("127.0.0.1", "contentserver.invalid");
            UiThread.Invoke(() => get<ComboBox>(frm, "skinComboBox1").SelectedIndex = 1);
            set(frm, "dSkinTextBox1", "127.0.0.1");
            set(frm, "dSkinTextBox2", "1");
            press(frm, "dSkinButton3_Click");
            Assert.Contains("ConnectFailure", UiThread.waitMessage("网络连接失败:1002"));
            UiThread.Invoke(() => frm.Close());
        }

        [Fact]
        public void NetworkTestFails1001WhenAnswerIsNotOk()
        {
            //地址之后的 /network.txt 成了查询参数, 服务器回答找回密码的网页
            ServiceDataCore.server_domain = savedDomain + "/?act=forgot&x=";
            FrmSetting frm = setting(0, "", "");
            press(frm, "dSkinButton3_Click");
            UiThread.waitMessage("网络连接失败:1001");
            UiThread.Invoke(() => frm.Close());
        }

        private void downloaded()
        {
            app.login();
            if (!Utils.ExistBook(1005)) UtilsData.removeDataRow(1005, Global.nativeBookTable);
            app.downloadBook(1005, 4);
        }

        [Fact]
        public void NewStorageFolderTakesBooksAndSettingsReadAgain()
        {
            //CopyFolder 的反斜杠路径要 MONO_IOMAP=all(README 的运行方式, .ci/run 设置), 否则书籍被毁
            Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "需要 MONO_IOMAP=all");
            //全新安装: 未设置存储目录, 书籍下载在程序目录下
            Global.configModel.file_path = "";
            downloaded();
            string oldBooks = Path.Combine(app.appDir, "BookFile");
            string dir = Path.Combine(app.appDir, "store");
            Directory.CreateDirectory(dir);
            try
            {
                FrmSetting frm = setting(1, "127.0.0.1", "3128");
                set(frm, "dSkinTextBox6", dir);
                press(frm, "dSkinButton1_Click");
                UiThread.waitMessage("系统设置成功");
                Assert.False(Directory.Exists(oldBooks));
                Assert.True(File.Exists(Path.Combine(dir, "BookFile/book_1005/book.mct")));
                //下次启动读回配置, 书籍仍在
                Global.configModel.file_path = "";
                Global.configModel.proxy_host = "";
                UtilsData.loadConfig();
                Assert.Equal(dir, Global.configModel.file_path);
                Assert.Equal(1, Global.configModel.proxy_use_type);
                Assert.Equal("127.0.0.1", Global.configModel.proxy_host);
                Assert.Equal(3128, Global.configModel.proxy_port);
                Assert.True(Utils.ExistBook(1005));
            }
            finally
            {
                if (!Directory.Exists(oldBooks)) Directory.Move(Path.Combine(dir, "BookFile"), oldBooks);
            }
        }

        //不用代理, 以新的存储目录保存设置: 先是提示 message, 然后"系统设置成功"
        private void saveStorageFolder(string dir, string message)
        {
            FrmSetting frm = setting(0, "", "");
            set(frm, "dSkinTextBox6", dir);
            press(frm, "dSkinButton1_Click");
            UiThread.waitMessage(message);
            UiThread.waitMessage("系统设置成功");
        }

        [Fact]
        public void StorageFolderWhoseCopyFailsKeepsTheBooksWhereTheyAre()
        {
            Global.configModel.file_path = "";
            downloaded();
            //新目录里书籍的文件夹位置上已有一个同名文件, 复制这本书失败
            string dir = Path.Combine(app.appDir, "store3");
            Directory.CreateDirectory(Path.Combine(dir, "BookFile"));
            File.WriteAllText(Path.Combine(dir, "BookFile/book_1005"), "");
            try
            {
                saveStorageFolder(dir, "原存储目录出现异常");
                Assert.Equal(app.appDir, Global.configModel.file_path);
                Assert.True(Utils.ExistBook(1005));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StorageFolderRefusedWhileDownloadRuns()
        {
            Global.configModel.file_path = "";
            downloaded();
            //下载线程运行时把内存下载列表中的行设为状态2(postState)
            DataRow running = Global.downloadTable.NewRow();
            running["bookid"] = 9999;
            running["state"] = 2;
            Global.downloadTable.Rows.Add(running);
            string dir = Path.Combine(app.appDir, "store2");
            Directory.CreateDirectory(dir);
            try
            {
                saveStorageFolder(dir, "当前有正在下载的任务");
                Assert.Equal("", Global.configModel.file_path);
                Assert.False(Directory.Exists(Path.Combine(dir, "BookFile")));
                Assert.True(Utils.ExistBook(1005));
            }
            finally
            {
                Global.downloadTable.Rows.Remove(running);
            }
        }
    }
}
