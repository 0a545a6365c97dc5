/*
 * Drives the bookshelf, the image and text readers and the bookmark list on the fixture's main
 * window. Each test first makes sure its book is downloaded, then clicks the program's buttons or
 * calls its private event handlers by name, and checks the result in the SQLite tables and the
 * in-memory Global tables. Grids and labels refresh after the triggering call returns, so tests
 * poll with waitFor until the UI thread has caught up. Controls are read and changed inside
 * UiThread.Invoke or Post. The constructor logs in and sets how message boxes are answered; the
 * delete tests depend on that.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Xunit;
using static LANRETO.Tests.AppFixture;

namespace LANRETO.Tests
{
    /// <summary>
    /// 书架、阅读和书签: 在显示着的主窗体上, 经程序自己的按钮和事件处理, 用下载来的书籍
    /// </summary>
    [Collection("app")]
    public class ShelfReaderTests
    {
        private readonly AppFixture app;
        private readonly FormMain main;

        public ShelfReaderTests(AppFixture app)
        {
            this.app = app;
            main = app.main;
            app.login();
            // Message boxes whose text starts with 确定删除 are answered Yes, so deletes go ahead;
            // every other box gets OK.
            UiThread.answer = text => text.StartsWith("确定删除") ? DialogResult.Yes : DialogResult.OK;
        }

        //书籍文件在时沿用, 否则(重新)下载
        private void book(int bookId, int typeId)
        {
            // When the book's files are gone, its row is first dropped from the in-memory native
            // table. When the files exist, the row is kept.
            if (!Utils.ExistBook(bookId)) UtilsData.removeDataRow(bookId, Global.nativeBookTable);
            app.downloadBook(bookId, typeId);
        }

        private static int count(string table, string where, object value)
        {
            // The table name and condition are pasted into the SQL text, so the condition must
            // refer to @v, which is bound to value. The scalar count is converted with StrToInt.
            return Utils.StrToInt(SQLiteDBHelper.ExecuteScalar("select count(*) from " + table + " where " + where, new[] { new SQLiteParameter("@v", value) }));
        }

        private FormBookShelf openShelf(int cid)
        {
            click(main, "btn_shelf");
            FormBookShelf shelf = get<FormBookShelf>(main, "frmBookShelf");
            // Selecting the node by its data key and then calling cata_tree_NodeClick with it
            // stands in for a user's click on that category. Both happen in one UI call.
            UiThread.Invoke(() =>
            {
                AdvTree tree = get<AdvTree>(shelf, "cata_tree");
                tree.SelectedNode = tree.FindNodeByDataKey(cid.ToString());
                call(shelf, "cata_tree_NodeClick", tree, new TreeNodeMouseEventArgs(tree.SelectedNode));
            });
            return shelf;
        }

        private static int shelfRow(FormBookShelf shelf, int bookId)
        {
            // Column 6 of dgv_book holds the book id. The result is -1 when the book is not
            // listed, so callers poll for >= 0 or < 0.
            return UiThread.Invoke(() => get<DataGridView>(shelf, "dgv_book").Rows.Cast<DataGridViewRow>().ToList().FindIndex(r => Utils.StrToInt(r.Cells[6].Value) == bookId));
        }

        //分类节点: 名称(本地书籍数)
        private static void assertNode(FormBookShelf shelf, int cid)
        {
            // The expected text is name(count), built from booklocalcatalog.sid and the
            // nativebooklist rows with that nativecid. For example, a category named A with three
            // books must read A(3).
            string name = SQLiteDBHelper.ExecuteScalar("select name from booklocalcatalog where sid=@v", new[] { new SQLiteParameter("@v", cid) }).ToString();
            Assert.Equal(name + "(" + count("nativebooklist", "nativecid=@v", cid) + ")", UiThread.Invoke(() => get<AdvTree>(shelf, "cata_tree").FindNodeByDataKey(cid.ToString()).Text));
        }

        private static int cidOf(int bookId)
        {
            // findDataRow returns null for a book that is not in the table, so the book must be
            // downloaded before this is called.
            return Utils.StrToInt(UtilsData.findDataRow(bookId, Global.nativeBookTable)["nativecid"]);
        }

        [Fact]
        public void ShelfShowsDownloadedBookUnderItsCategoryWithCount()
        {
            book(1006, 0);
            FormBookShelf shelf = openShelf(1);
            AppFixture.waitFor(() => shelfRow(shelf, 1006) >= 0, "列出");
            assertNode(shelf, 1);
            // The grid must list exactly the in-memory books whose nativecid is 1, no more and no
            // fewer.
            Assert.Equal(Global.nativeBookTable.Select("nativecid=1").Length, UiThread.Invoke(() => get<DataGridView>(shelf, "dgv_book").Rows.Count));
        }

        private static FormBookEdit openMove(FormBookShelf shelf)
        {
            // Puts the shelf into edit mode. After a cancel the button reads 编辑 again, which the
            // move test waits for.
            click(shelf, "btn_edit");
            // 勾选与点击同在一次界面调用里, 其间到达的列表刷新不会清掉勾选
            UiThread.Post(() =>
            {
                foreach (int id in new[] { 1001, 1002 })
                {
                    // Column 0 is the check cell. Calling the content-click handler with each
                    // book's current row toggles its check.
                    call(shelf, "dgv_book_CellContentClick", null, new DataGridViewCellEventArgs(0, shelfRow(shelf, id)));
                }
                get<Button>(shelf, "btn_move").PerformClick();
            });
            // Post queues the clicks without waiting for them, and opened then waits for the move
            // form to appear.
            return opened<FormBookEdit>("移动");
        }

        [Fact]
        public void MovingTwoCheckedBooksChangesBothCountsAndLists()
        {
            book(1001, 0);
            book(1002, 3);
            // The target category is 2 unless the books already sit in 2, then it is 3. For
            // example, from = 1 gives to = 2, and from = 2 gives to = 3.
            int from = cidOf(1001), to = from == 2 ? 3 : 2;
            // Both books must start in the same category, so a single move covers both and one
            // list shows them.
            Assert.Equal(from, cidOf(1002));
            FormBookShelf shelf = openShelf(from);
            AppFixture.waitFor(() => shelfRow(shelf, 1001) >= 0 && shelfRow(shelf, 1002) >= 0, "列出");

            // 取消
            click(openMove(shelf), "btn_cancel");
            // 取消后列表重新加载, 勾选随之清空
            AppFixture.waitFor(() => text(shelf, "btn_edit") == "编辑" && UiThread.Invoke(() => get<DataGridView>(shelf, "dgv_book").Rows.Cast<DataGridViewRow>().All(r => !(bool)r.Cells[0].Value)), "退出编辑");
            // A cancelled move leaves the category stored for the book unchanged.
            Assert.Equal(from, cidOf(1001));

            FormBookEdit edit = openMove(shelf);
            UiThread.Invoke(() =>
            {
                ComboBox combo = get<ComboBox>(edit, "comboBoxEx1");
                // The combo's items are DataRowViews of categories. The index is picked where sid
                // equals to.
                combo.SelectedIndex = combo.Items.Cast<DataRowView>().ToList().FindIndex(r => Utils.StrToInt(r["sid"]) == to);
                get<Button>(edit, "btn_submit").PerformClick();
            });
            AppFixture.waitFor(() => shelfRow(shelf, 1001) < 0 && shelfRow(shelf, 1002) < 0, "移出");
            // The move must reach both database rows.
            Assert.Equal(2, count("nativebooklist", "bookid in (1001,1002) and nativecid=@v", to));
            assertNode(shelf, from);
            assertNode(shelf, to);
            Assert.Equal(new[] { to, to }, new[] { cidOf(1001), cidOf(1002) });
            // The return value is not needed: the wait below keeps using shelf, the form held in
            // main's frmBookShelf field, which now shows category to.
            openShelf(to);
            AppFixture.waitFor(() => shelfRow(shelf, 1001) >= 0 && shelfRow(shelf, 1002) >= 0, "移入");
        }

        [Fact]
        public void DeletingABookRemovesItsFolderAndRows()
        {
            book(1004, 2);
            FormBookShelf shelf = openShelf(cidOf(1004));
            AppFixture.waitFor(() => shelfRow(shelf, 1004) >= 0, "列出");
            // A click in column 5 of the book's row, with 100 as the third mouse argument, is the
            // click the handler answers with the delete confirmation waited for next. The
            // constructor's rule answers it Yes.
            call(shelf, "dgv_book_CellMouseClick", get<DataGridView>(shelf, "dgv_book"), mouse(5, shelfRow(shelf, 1004), 100));
            UiThread.waitMessage("确定删除该书籍");
            // After the delete, the folder, the database row, the in-memory row and finally the
            // grid row must all be gone.
            Assert.False(Directory.Exists(Utils.getBookDir(1004)));
            Assert.Equal(0, count("nativebooklist", "bookid=@v", 1004));
            Assert.Null(UtilsData.findDataRow(1004, Global.nativeBookTable));
            AppFixture.waitFor(() => shelfRow(shelf, 1004) < 0, "删除");
        }

        private T openReader<T>(int bookId, int breifId) where T : Form
        {
            // Post is used so the test thread does not wait on ShowReader itself. navi then finds
            // the reader form.
            UiThread.Post(() => main.ShowReader(bookId, breifId));
            return navi<T>();
        }

        private static T navi<T>() where T : Form
        {
            T reader = opened<T>("阅读");
            // An empty lbl_navi means no chapter has been shown yet.
            AppFixture.waitFor(() => text(reader, "lbl_navi") != "", "章节");
            return reader;
        }

        private static void close(Form reader)
        {
            UiThread.Invoke(() => reader.Close());
            // Close is only requested here. The wait ends when the form stops being visible.
            AppFixture.waitFor(() => UiThread.Invoke(() => !reader.Visible), "关闭");
        }

        [Fact]
        public void ImageBookOpensOnFirstChapterAndPagesAcrossTheChapterBoundary()
        {
            book(1005, 4);
            FormReadImg reader = openReader<FormReadImg>(1005, 0);
            // Passing 0 as the chapter id opens the first chapter.
            Assert.Equal("第一章 配电系统", text(reader, "lbl_navi"));
            Assert.Equal("100501_1", get<string>(reader, "curImgId"));
            // Image pages are referenced by the plain book folder path plus breif_<page id>.mci.
            // For example, page 100501_1 maps to breif_100501_1.mci.
            Assert.Contains("<img src='" + Utils.getBookDir(1005) + "/breif_100501_1.mci'", (string)call(reader, "initContent", "100501_1"));
            click(reader, "btn_next");
            // Two steps from 100501_1 pass 100501_2 and land on 100502_1, so chapter one has two
            // pages.
            click(reader, "btn_next");
            Assert.Equal("第二章 照明系统", text(reader, "lbl_navi"));
            Assert.Equal("100502_1", get<string>(reader, "curImgId"));
            // Going back across the boundary lands on the previous chapter's last page, 100501_2,
            // not its first.
            click(reader, "btn_prev");
            Assert.Equal("第一章 配电系统", text(reader, "lbl_navi"));
            Assert.Equal("100501_2", get<string>(reader, "curImgId"));
            close(reader);
        }

        [Fact]
        public void ImageBookPagesIntoOutOfAndPrintsPastAChapterWithoutPages()
        {
            book(1005, 4);
            string file = Utils.getBookDir(1005) + "/book.mct";
            string served = File.ReadAllText(file);
            // Adds chapter 100503 to the book file with no pages, just before </root>. The finally
            // block writes the served text back.
            File.WriteAllText(file, served.Replace("</root>", "<node id=\"100503\" text=\"第三章 防雷接地\" /></root>"));
            FormReadImg reader = openReader<FormReadImg>(1005, 0);
            try
            {
                // Chapter one has two pages and chapter two has three, so the fifth step from
                // 100501_1 goes past 100502_3 into the empty chapter.
                for (int i = 0; i < 5; i++) click(reader, "btn_next");
                Assert.Equal("第三章 防雷接地", text(reader, "lbl_navi"));
                // An empty chapter leaves no current page id and reports the missing chapter file.
                Assert.Equal("", get<string>(reader, "curImgId"));
                UiThread.waitMessage("章节文件缺失");
                click(reader, "btn_prev");
                Assert.Equal("第二章 照明系统", text(reader, "lbl_navi"));
                Assert.Equal("100502_3", get<string>(reader, "curImgId"));
                // Printing the whole book runs while the page-less chapter is still present.
                click(reader, "btn_print_all");
            }
            finally
            {
                // Restoring the file comes before closing, so later tests read the served book
                // even if an assertion above failed.
                File.WriteAllText(file, served);
                close(reader);
            }
        }

        [Fact]
        public void TextBookOpensWithItsTextAndAnnotationImages()
        {
            book(1001, 0);
            // A text book is opened directly at section 100102.
            FormReadTxt reader = openReader<FormReadTxt>(1001, 100102);
            Assert.Equal("2 术语", text(reader, "lbl_navi"));
            string html = reader.initContent("100102");
            Assert.Contains("<h3>2 术语</h3><div>高层建筑是指建筑高度大于二十七米的住宅建筑", html);
            // Text books reference their images by the file URI of the full folder path, unlike
            // the plain path used for image pages.
            string uri = new Uri(Path.GetFullPath(Utils.getBookDir(1001))).AbsoluteUri;
            Assert.Contains("<img src='" + uri + "/breif_100102_1.mci'/><img src='" + uri + "/breif_100102_2.mci'/>", html);
            // Going back from section 100102 shows the preceding section's title.
            click(reader, "btn_prev");
            Assert.Equal("1.0.2 基本要求", text(reader, "lbl_navi"));
            close(reader);
        }

        [Fact]
        public void ImageBookWithoutItsFileIsRemovedAndSaidSo()
        {
            book(1005, 4);
            // Without book.mct, opening the book shows the message, deletes the folder and drops
            // the download row, and no image reader stays visible.
            File.Delete(Utils.getBookDir(1005) + "/book.mct");
            UiThread.Invoke(() => main.ShowReader(1005, 0));
            UiThread.waitMessage("书籍数据缺失");
            Assert.False(Directory.Exists(Utils.getBookDir(1005)));
            Assert.Null(UtilsData.findDataRow(1005, Global.downloadTable));
            Assert.True(UiThread.Invoke(() => main.Enabled && !Application.OpenForms.OfType<FormReadImg>().Any(f => f.Visible)));
        }

        private static int markRow(FormBookMark marks, string chapter)
        {
            // Column 2 of the bookmark grid holds the chapter title, and column 1 holds the book
            // name.
            return UiThread.Invoke(() => get<DataGridView>(marks, "dgv_bookmark").Rows.Cast<DataGridViewRow>().ToList().FindIndex(r => Convert.ToString(r.Cells[2].Value) == chapter));
        }

        [Fact]
        public void BookmarkAddedInReaderIsListedOpensAtItsChapterAndIsDeleted()
        {
            const string first = "第一章 配电系统", second = "第二章 照明系统";
            book(1005, 4);
            FormReadImg reader = openReader<FormReadImg>(1005, 0);
            // One bookmark goes on chapter one's first page; two steps later, another goes on
            // chapter two's first page.
            click(reader, "btn_bookmark");
            click(reader, "btn_next");
            click(reader, "btn_next");
            click(reader, "btn_bookmark");
            close(reader);

            click(main, "btn_bookmark");
            FormBookMark marks = get<FormBookMark>(main, "frmBookMark");
            UiThread.Invoke(() =>
            {
                DevComponents.DotNetBar.TabControl tabs = get<DevComponents.DotNetBar.TabControl>(marks, "tabControl1");
                // Selecting tabItem1 and calling its click handler loads the bookmark list.
                tabs.SelectedTabIndex = tabs.Tabs.IndexOf(get<DevComponents.DotNetBar.TabItem>(marks, "tabItem1"));
                call(marks, "tabItem1_Click", null, EventArgs.Empty);
            });
            DataGridView dgv = get<DataGridView>(marks, "dgv_bookmark");
            AppFixture.waitFor(() => markRow(marks, first) >= 0 && markRow(marks, second) >= 0, "列出");
            Assert.Equal(UtilsData.findDataRow(1005, Global.nativeBookTable)["name"], UiThread.Invoke(() => dgv.Rows[markRow(marks, second)].Cells[1].Value));

            // 阅读
            UiThread.Post(() => call(marks, "dgv_bookmark_CellMouseClick", dgv, mouse(4, markRow(marks, second), 5)));
            reader = navi<FormReadImg>();
            Assert.Equal(second, text(reader, "lbl_navi"));
            // The reader shows 取消书签 because the page it opened on is already bookmarked.
            Assert.Equal("取消书签", text(reader, "btn_bookmark"));
            close(reader);

            // 删除一条
            call(marks, "dgv_bookmark_CellMouseClick", dgv, mouse(4, markRow(marks, second), 140));
            UiThread.waitMessage("确定删除该书籍");
            AppFixture.waitFor(() => markRow(marks, second) < 0, "删除");
            // The chapter id is stored as the text 100502 in breifid.
            Assert.Equal(0, count("bookmarklist", "bookid=1005 and breifid=@v", "100502"));

            // 删除勾选的
            click(marks, "btn_edit");
            UiThread.Invoke(() =>
            {
                call(marks, "dgv_bookmark_CellContentClick", dgv, new DataGridViewCellEventArgs(0, markRow(marks, first)));
                click(marks, "btn_delete");
            });
            // 确定删除所选 also starts with 确定删除, so it is answered Yes.
            UiThread.waitMessage("确定删除所选");
            AppFixture.waitFor(() => markRow(marks, first) < 0, "删除勾选");
            // With both bookmarks deleted, none remain for book 1005.
            Assert.Equal(0, count("bookmarklist", "bookid=@v", 1005));
        }
    }
}
