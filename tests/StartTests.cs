/*
 * Starts the program from a given database the way startup does, and checks how an exception on
 * the UI thread is reported. Starting replaces SQLiteDBHelper.dbPath and reloads the Global
 * tables, pool and login flag. The fields therefore capture the fixture's values when the test
 * class is built, and Dispose puts them back, so later tests in the app collection keep the
 * fixture's data.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LANRETO.Custom;
using Xunit;
using static LANRETO.Tests.AppFixture;

namespace LANRETO.Tests
{
    /// <summary>
    /// 启动和界面线程的异常
    /// </summary>
    [Collection("app")]
    public class StartTests : IDisposable
    {
        private readonly AppFixture app;
        //夹具的数据, 测试之后还原
        private readonly DataTable downloads = Global.downloadTable, natives = Global.nativeBookTable, collects = Global.collectTable;
        /// <summary>
        /// The queue pool, login flag and database path are captured alongside the tables.
        /// </summary>
        private readonly ThreadQueuePool pool = Global.queuePool;
        private readonly bool isLogin = Global.isLogin;
        private readonly string dbPath = SQLiteDBHelper.dbPath;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        public void Dispose()
        {
            // The path is restored before loadConfig, so the configuration is read again from the
            // fixture's database.
            SQLiteDBHelper.dbPath = dbPath;
            UtilsData.loadConfig();
            Global.downloadTable = downloads;
            Global.nativeBookTable = natives;
            Global.collectTable = collects;
            Global.queuePool = pool;
            Global.isLogin = isLogin;
        }

        //与 Program.initApp 相同: 启动画面加载数据, 它的结果决定主窗体
        private static FormMain start(string db)
        {
            SQLiteDBHelper.dbPath = db;
            // FormMain receives true only when the start dialog closes with OK.
            return UiThread.Invoke(() => { FormMain f = new FormMain(new FormStart().ShowDialog() == DialogResult.OK); f.Show(); return f; });
        }

        [Fact]
        public void FreshInstallLoadsFromSchemaAndOpensTheMainWindow()
        {
            string dir = Path.Combine(app.appDir, "fresh");
            Directory.CreateDirectory(dir);
            // Only schema.sql is copied; the folder holds no database file yet.
            File.Copy(Path.Combine(app.appDir, "schema.sql"), Path.Combine(dir, "schema.sql"));
            FormMain main = start(Path.Combine(dir, "LANRETO.db"));
            // A loaded main window has four child controls in its content panel.
            Assert.True(UiThread.Invoke(() => main.Visible && get<Control>(main, "pnl_content").Controls.Count == 4));
            Assert.Equal(0, Global.downloadTable.Rows.Count + Global.nativeBookTable.Rows.Count + Global.collectTable.Rows.Count);
            // The service number comes from the configuration built from the schema.
            Assert.Equal("800000000", Global.configModel.serviceQQ);
            Assert.False(Global.isLogin);
            TreeView tree = get<TreeView>(get<FrmBookStore>(main, "frmBookStore"), "dSkinTreeView1");
            waitFor(() => UiThread.Invoke(() => tree.Nodes.Count) > 1, "分类树");
            UiThread.Invoke(() => main.Close());
        }

        [Fact]
        public void FailedLoadSaysSoAndClosesTheMainWindow()
        {
            //数据库路径是个文件夹: 打不开
            FormMain main = start(app.appDir);
            UiThread.waitMessage("数据加载失败,请重新启动程序");
            // A failed load leaves the main window disposed.
            Assert.True(UiThread.Invoke(() => main.IsDisposed));
        }

        [Fact]
        public void ExceptionOnTheUiThreadIsShownWithItsOwnText()
        {
            //窗口绘制时(界面线程处理消息中)抛出的异常
            bool thrown = false;
            // The thrown flag makes the paint handler throw only once, so repaints after the error
            // message do not raise it again.
            Form form = UiThread.Invoke(() => { Form f = new Form(); f.Paint += (s, e) => { if (!thrown) { thrown = true; throw new InvalidOperationException("界面线程的测试异常"); } }; f.Show(); return f; });
            // The shown text must include the exception type with its message.
            Assert.Contains("System.InvalidOperationException: 界面线程的测试异常", UiThread.waitMessage("界面线程的测试异常"));
            UiThread.Invoke(() => form.Close());
        }
    }
}
