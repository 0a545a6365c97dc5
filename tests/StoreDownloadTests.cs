/*
 * Tests the store, favourites, downloads, the download centre and the membership prompts on the
 * fixture's main window. The helpers keep each SQLite table and its in-memory Global copy changed
 * together. state reads a book's download row and gives -1 when there is none, and download tests
 * poll it until the book leaves the download list. The constructor logs in and answers delete
 * confirmations Yes and every other message box OK; the membership test swaps in its own answers.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LANRETO.Custom;
using Xunit;
using static LANRETO.Tests.AppFixture;

namespace LANRETO.Tests
{
    /// <summary>
    /// 书城、收藏、下载、下载中心和会员提示, 在显示着的主窗体上
    /// </summary>
    [Collection("app")]
    public class StoreDownloadTests
    {
        private readonly AppFixture app;
        private readonly FormMain main;

        public StoreDownloadTests(AppFixture app)
        {
            this.app = app;
            main = app.main;
            app.login();
            UiThread.answer = text => text.StartsWith("确定删除") ? DialogResult.Yes : DialogResult.OK;
        }

        //书城表格各行的书籍id: 程序从行的 Tag(书籍节点)读取
        private static string[] bookIds(DataGridView grid) => UiThread.Invoke(() => grid.Rows.Cast<DataGridViewRow>().Select(r => ((XmlElement)r.Tag).GetAttribute("id")).ToArray());

        private static int exec(string sql, params object[] v) => Utils.StrToInt(SQLiteDBHelper.ExecuteScalar(sql, v.Select((x, i) => new SQLiteParameter("@p" + i, x)).ToArray()));

        /// <summary>
        /// -1 means the book has no row in the in-memory download table.
        /// </summary>
        private static int state(int id) => UtilsData.findDataRow(id, Global.downloadTable) is DataRow r ? Utils.StrToInt(r["state"]) : -1;

        /// <summary>
        /// Removing the row both from the database and from memory lets a new download for the book
        /// start without leftover state.
        /// </summary>
        private static void noDownload(int id) { exec("delete from downloadlist where bookid=@p0", id); UtilsData.removeDataRow(id, Global.downloadTable); }

        /// <summary>
        /// Copies the database row's values positionally, so the in-memory table's columns must be
        /// in the same order as select *.
        /// </summary>
        private static void addRow(DataTable table, string name, int id) => table.Rows.Add(SQLiteDBHelper.ExecuteDataTable("select * from " + name + " where bookid=@p0", new[] { new SQLiteParameter("@p0", id) }).Rows[0].ItemArray);

        //暂停、继续、重试: 与收藏列表的按钮相同的步骤
        private static void setState(int id, int s) { exec("update downloadlist set state=@p1 where bookid=@p0", id, s); UtilsData.setDownloadStateById(id, s); }

        /// <summary>
        /// The download is set back to state 1, queued again, and then checked by the pool.
        /// </summary>
        private static void resume(int id) { setState(id, 1); Global.queuePool.AddThreadQueue(id); Global.queuePool.checkThreadState(id); }

        //5 只是移出下载列表之前的一刻
        private static void waitDone(int id) => AppFixture.waitFor(() => state(id) == -1 || state(id) > 5, "下载结束 " + id);

        /// <summary>
        /// Reads the bytes the test server serves for the file, for comparison with what was
        /// downloaded.
        /// </summary>
        private byte[] served(string file) => File.ReadAllBytes(Path.Combine(app.dataDir, "files", file));

        [Fact]
        public void StoreListsCategorySearchesAndAddsFavourite()
        {
            FrmBookStore store = get<FrmBookStore>(main, "frmBookStore");
            DataGridView grid = get<DataGridView>(store, "dgv_book");
            TreeView tree = get<TreeView>(store, "dSkinTreeView1");
            // The category tree is ready once it has 9 top-level nodes.
            AppFixture.waitFor(() => UiThread.Invoke(() => tree.Nodes.Count) == 9, "分类树");
            // Book 1008 is first removed from favourites, so its row offers 收藏.
            exec("delete from collectlist where bookid=@p0", 1008);
            UtilsData.removeDataRow(1008, Global.collectTable);
            UiThread.Invoke(() => tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => "119".Equals(n.Tag)));
            AppFixture.waitFor(() => bookIds(grid).SequenceEqual(new[] { "1008" }) && column(grid, 5)[0] == "收藏", "分类的书籍");
            UiThread.Invoke(() => get<Control>(store, "txt_search").Text = "规范");
            // false searches all books, giving four matches for 规范. true searches within the
            // selected category, giving one match.
            UiThread.Invoke(() => store.loadDataSearch(false));
            AppFixture.waitFor(() => bookIds(grid).OrderBy(s => s).SequenceEqual(new[] { "1001", "1002", "1004", "1008" }), "全部搜索");
            UiThread.Invoke(() => store.loadDataSearch(true));
            AppFixture.waitFor(() => bookIds(grid).Length == 1, "分类中搜索");
            // A keyword of only a space is rejected with a message and no search.
            UiThread.Invoke(() => get<Control>(store, "txt_search").Text = " ");
            UiThread.Invoke(() => store.loadDataSearch(true));
            UiThread.waitMessage("请输入搜索关键字");

            // Column 5 at offset 2 adds the favourite. The cell text changes at once, so no wait
            // is needed.
            call(store, "dgv_book_CellMouseClick", grid, mouse(5, 0, 2));
            Assert.Equal("已收藏", column(grid, 5)[0]);
            Assert.True(exec("select count(*) from collectlist where bookid=@p0", 1008) == 1 && UtilsData.findDataRow(1008, Global.collectTable) != null);
        }

        [Fact]
        public void FailedStoreListShowsRetryLayerWhoseButtonReloads()
        {
            FrmBookStore store = get<FrmBookStore>(main, "frmBookStore");
            string domain = ServiceDataCore.server_domain;
            // Nothing listens on port 1 of the loopback address, so the list request fails. The
            // domain is restored in the finally block, before the retry.
            ServiceDataCore.server_domain = "http://127.0.0.1:1";
            try
            {
                UiThread.Invoke(() => store.loadData(0));
                AppFixture.waitFor(() => UiThread.Invoke(() => store.retrylayer != null && store.retrylayer.Visible), "重试层");
                //再次失败: 新的重试层取代上一个
                retryLayer first = store.retrylayer;
                UiThread.Invoke(() => store.loadData(0));
                AppFixture.waitFor(() => UiThread.Invoke(() => store.retrylayer != first && store.retrylayer.Visible), "第二个重试层");
                // Exactly one retry layer stays among the store's controls after two failures.
                Assert.Single(UiThread.Invoke(() => store.Controls.OfType<retryLayer>().ToList()));
            }
            finally { ServiceDataCore.server_domain = domain; }
            Assert.Equal("数据加载失败,请检查网络后重试", store.retrylayer.Message);
            click(store.retrylayer, "btn_retry");
            // With the real domain back, a retry hides the layer and fills the grid.
            AppFixture.waitFor(() => !UiThread.Invoke(() => store.retrylayer.Visible) && bookIds(get<DataGridView>(store, "dgv_book")).Length > 0, "重试后");
        }

        //收藏1007(会员书籍, 从不在本地, 未下载)和1008, 打开收藏列表
        private (FormBookMark, DataGridView, int) favourites()
        {
            // 1007 must have no download row, so it shows as not downloaded.
            noDownload(1007);
            foreach (int id in new[] { 1007, 1008 })
            {
                if (UtilsData.findDataRow(id, Global.collectTable) != null) continue;
                // The name is 书 followed by the id, for example 书1007.
                exec("insert into collectlist (bookid,name,typeid,catalogid,size) values (@p0,'书'||@p0,0,103,'1M')", id);
                addRow(Global.collectTable, "collectlist", id);
            }
            FormBookMark marks = get<FormBookMark>(main, "frmBookMark");
            DataGridView grid = get<DataGridView>(marks, "dgv_collect");
            // The grid is cleared so the wait below only sees rows from the new load.
            UiThread.Invoke(() => grid.Rows.Clear());
            click(main, "btn_bookmark");
            // Column 8 of the favourites grid holds the book id.
            AppFixture.waitFor(() => column(grid, 8).Contains("1007") && column(grid, 8).Contains("1008"), "收藏列表");
            return (marks, grid, Array.IndexOf(column(grid, 8), "1007"));
        }

        [Fact]
        public void FavouritesShowStateSelectAllAndDeleteCheckedAndOne()
        {
            var (marks, grid, row) = favourites();
            // Column 5 shows the download state and column 6 the action.
            Assert.Equal(new[] { "未下载", "下载" }, new[] { column(grid, 5)[row], column(grid, 6)[row] });
            click(marks, "btn_collect");
            // chk2 checks or clears every row through checkBox2_Click.
            CheckBox all = get<CheckBox>(marks, "chk2");
            //勾选与读取、点击同在一次界面调用里, 其间到达的列表刷新不会清掉勾选
            Assert.All(UiThread.Invoke(() => { all.Checked = true; call(marks, "checkBox2_Click", all, EventArgs.Empty); return column(grid, 0); }), v => Assert.Equal("True", v));
            UiThread.Invoke(() =>
            {
                all.Checked = false;
                call(marks, "checkBox2_Click", all, EventArgs.Empty);
                call(marks, "dgv_collect_CellContentClick", grid, new DataGridViewCellEventArgs(0, Array.IndexOf(column(grid, 8), "1008")));
                // After clearing all checks, only 1008 is checked before the delete, so only 1008
                // may disappear.
                click(marks, "btn_delCollect");
            });
            AppFixture.waitFor(() => !column(grid, 8).Contains("1008"), "删除勾选的");
            Assert.Equal(0, exec("select count(*) from collectlist where bookid=@p0", 1008));
            //内存中的收藏表同步: 删去的是1008这一行
            Assert.True(UtilsData.findDataRow(1008, Global.collectTable) == null && UtilsData.findDataRow(1007, Global.collectTable) != null);

            // In column 6, offset 120 deletes the single row. Offset 2, used for 1007 further on,
            // downloads instead.
            call(marks, "dgv_collect_CellMouseClick", grid, mouse(6, Array.IndexOf(column(grid, 8), "1007"), 120));
            AppFixture.waitFor(() => !column(grid, 8).Contains("1007"), "删除一条");
            Assert.Null(UtilsData.findDataRow(1007, Global.collectTable));
        }

        [Fact]
        public void EachBookTypeDownloadsToDoneWithItsFiles()
        {
            // The type ids follow the calls below: 1001 uses 0, 1004 uses 2, and 1005 uses 4.
            int[] ids = { 1001, 1004, 1005 };
            //重新下载时已有的较长旧文件被整个取代
            string[] old = { Utils.getBookDir(1001) + "/book.mct", Utils.getBookDir(1001) + "/breif_10010101.mct", Utils.getBookDir(1005) + "/book.mct" };
            // Each old file is 20000 characters, longer than the served file, so a file that was
            // not fully replaced would keep the old tail and would not end with </root>.
            foreach (string f in old) { Directory.CreateDirectory(Path.GetDirectoryName(f)); File.WriteAllText(f, new string('#', 20000)); }
            foreach (int id in ids) { noDownload(id); app.queueDownload(id, id == 1001 ? 0 : id == 1004 ? 2 : 4); }
            foreach (int id in ids)
            {
                waitDone(id);
                Assert.Equal(-1, state(id));
                Assert.True(UtilsData.findDataRow(id, Global.nativeBookTable) != null && exec("select count(*) from nativebooklist where bookid=@p0", id) == 1);
            }
            string dir = Utils.getBookDir(1001);
            Assert.Contains("新建、扩建和改建", File.ReadAllText(dir + "/breif_10010101.mct"));
            Assert.All(old, f => Assert.EndsWith("</root>", File.ReadAllText(f)));
            Assert.Equal(served("mark2.png"), File.ReadAllBytes(dir + "/breif_100102_2.mci"));
            Assert.Equal(served("book1004.pdf"), File.ReadAllBytes(Utils.getBookDir(1004) + "/book.mct"));
            Assert.Equal(served("page3.png"), File.ReadAllBytes(Utils.getBookDir(1005) + "/breif_100502_1.mci"));
            // Book 1005 has five image pages: two in chapter one and three in chapter two.
            Assert.Equal(5, Directory.GetFiles(Utils.getBookDir(1005), "*.mci").Length);
        }

        [Fact]
        public void PdfPausedMidwayResumesFromItsOffsetToTheServedFile()
        {
            noDownload(1003);
            app.queueDownload(1003, 1);
            // Waits up to 10 seconds for a progress percentage between 1 and 79, so the pause
            // lands mid-file.
            Assert.True(SpinWait.SpinUntil(() => UtilsData.findDataRow(1003, Global.downloadTable) is DataRow r
                && Utils.StrToInt(r["percentage"]) > 0 && Utils.StrToInt(r["percentage"]) < 80, 10000), "下载中");
            setState(1003, 3);
            Global.queuePool.StopThread(1003);
            string file = Utils.getBookDir(1003) + "/book.mct";
            // The paused row records the byte offset it reached in last_breifId. The wait ends
            // when that offset equals the file's current length.
            AppFixture.waitFor(() => exec("select last_breifId from downloadlist where bookid=@p0 and state=3", 1003) == new FileInfo(file).Length, "暂停");
            // After another 300 ms, the file must still be partial: at least 1 byte and less than
            // the served length.
            Thread.Sleep(300);
            Assert.InRange(new FileInfo(file).Length, 1, served("book1003.pdf").Length - 1);

            resume(1003);
            waitDone(1003);
            Assert.Equal(-1, state(1003));
            // The resumed download must continue from the stored offset and produce the exact
            // served bytes.
            Assert.Equal(served("book1003.pdf"), File.ReadAllBytes(file));
        }

        [Fact]
        public void PdfPausedAfterItsLastByteResumesToDone()
        {
            //暂停落在最后一块写完之后: 记下的偏移等于文件长度
            noDownload(1003);
            byte[] pdf = served("book1003.pdf");
            Directory.CreateDirectory(Utils.getBookDir(1003));
            File.WriteAllBytes(Utils.getBookDir(1003) + "/book.mct", pdf);
            // Inserts a paused row (state 3) whose percentage is 100 and whose offset is the full
            // length of the file already in place.
            exec("insert into downloadlist (catalogid,state,percentage,last_breifId,name,bookid,typeid,ccatalogid) values (70,3,'100',@p1,'书1003',@p0,1,1)", 1003, pdf.Length.ToString());
            addRow(Global.downloadTable, "downloadlist", 1003);
            resume(1003);
            waitDone(1003);
            Assert.Equal(-1, state(1003));
            Assert.Equal(pdf, File.ReadAllBytes(Utils.getBookDir(1003) + "/book.mct"));
        }

        [Fact]
        public void RowButtonOffersLoginThenUpgradeAndDecliningDownloadsTheRefusedBook()
        {
            var (marks, grid, row) = favourites();
            // Clearing the password makes the row button offer login first.
            Global.configModel.logpwd = "";
            // Yes accepts both the login offer and the upgrade offer.
            UiThread.answer = text => text.Contains("登录") || text.Contains("钻石会员") ? DialogResult.Yes : DialogResult.OK;
            try
            {
                call(marks, "dgv_collect_CellMouseClick", grid, mouse(6, row, 2));
                UiThread.waitMessage("是否前去登录");
                FrmLogin login = opened<FrmLogin>("登录窗口");
                UiThread.Invoke(() => login.Close());
            }
            finally { app.login(); }

            call(marks, "dgv_collect_CellMouseClick", grid, mouse(6, row, 2));
            UiThread.waitMessage("您是普通会员");
            FormUpgrade upgrade = opened<FormUpgrade>("升级窗口");
            Assert.Equal("您当前是普通会员", text(upgrade, "lbl_level"));
            UiThread.Invoke(() => upgrade.Close());
            // Accepting the upgrade offer opens the upgrade window and starts no download.
            Assert.Equal(-1, state(1007));

            UiThread.answer = text => text.Contains("钻石会员") ? DialogResult.No : DialogResult.OK;
            call(marks, "dgv_collect_CellMouseClick", grid, mouse(6, row, 2));
            UiThread.waitMessage("您是普通会员");
            // Declining the upgrade starts the download anyway. The refusal shows as state 7, 权限不足
            // and a 重试 button.
            AppFixture.waitFor(() => state(1007) == 7 && column(grid, 5)[row] == "权限不足" && column(grid, 6)[row] == "重试", "拒绝升级后照常下载");
            //按钮之后的 checkThreadState 300毫秒后才报告状态
            Thread.Sleep(500);

            click(main, "btn_download");
            DataGridView centre = get<DataGridView>(get<FormDownloadCenter>(main, "frmDownloadCenter"), "dgv_download");
            // The download centre lists every in-memory download row. Column 3 holds the id,
            // column 0 the name and column 2 the state.
            Assert.Equal(Global.downloadTable.Rows.Count, column(centre, 3).Length);
            int line = Array.IndexOf(column(centre, 3), "1007");
            Assert.Equal(new[] { "书1007", "权限不足" }, new[] { column(centre, 0)[line], column(centre, 2)[line] });

            //重试: 再次下载, 又被拒绝
            var states = new ConcurrentQueue<int>();
            // Records every state the pool reports for 1007 while the retry runs.
            ThreadQueuePool.postDelegate seen = (id, s, st) => { if (Utils.StrToInt(id) == 1007) states.Enqueue(Utils.StrToInt(st)); };
            Global.queuePool.mainThread += seen;
            try
            {
                call(marks, "dgv_collect_CellMouseClick", grid, mouse(6, row, 2));
                UiThread.waitMessage("您是普通会员");
                AppFixture.waitFor(() => states.Contains(7), "重试后");
                // The retry reports state 2 and then the refusal, 7, in that order once repeats
                // are removed.
                Assert.Equal(new[] { 2, 7 }, states.Distinct());
            }
            finally { Global.queuePool.mainThread -= seen; }
        }
    }
}
