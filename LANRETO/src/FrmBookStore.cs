/*
 * Shows a book catalogue with a category tree on the left and a paged book grid on the right, both
 * filled from XML replies that a web service returns to a background task. On Shown, a fixed
 * "最近更新" node is added, the grid columns are built and the category tree is requested. When the
 * tree has loaded, a node is selected, and its AfterSelect handler lists that category. Listing
 * and searching share requestList, asyncListMethod and bindList, while curPage, pageCount,
 * isSearchMode and searchKey keep enough state for the page buttons to repeat the same kind of
 * request. The grid's collect button writes a book into a local SQLite table and copies the stored
 * row into Global.collectTable.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using LANRETO.Properties;
using DSkin.Controls;
using LANRETO.Custom;

namespace LANRETO
{
    public class FrmBookStore : LANRETO.BaseDSkinForm
    {
        #region 参数对象
        /// <summary>
        /// Carries arguments from the UI thread into the background methods. In this form only p5
        /// (the catalogue sid) and p1 (the list or search query string) are ever set.
        /// </summary>
        public class ParamObject
        {
            public string p1;
            public string p2;
            public string p3;
            public string p4;
            public int p5;
        }
        #endregion

        #region 控件属性
        private DSkinSplitContainer dSkinSplitContainer1;
        private DSkinTreeView dSkinTreeView1;
        private System.Windows.Forms.Panel pnl_search;
        private DSkinTextBox txt_search;
        private DevComponents.DotNetBar.ButtonX btn_searchAll;
        private DevComponents.DotNetBar.ButtonX btn_searchCate;
        private DataGridViewCustome dgv_book;
        private DevComponents.DotNetBar.PanelEx pnl_page;
        private DevComponents.DotNetBar.ButtonX btn_prevPage;
        private DevComponents.DotNetBar.ButtonX btn_nextPage;
        private DevComponents.DotNetBar.LabelX lbl_page;
        #endregion

        #region 列表状态
        /// <summary>
        /// 搜索是否限定在当前分类(重试时沿用)
        /// </summary>
        public bool isSearchCate;

        //当前页(从0开始)、总页数、是否为搜索结果、搜索关键字
        private int curPage;
        /// <summary>
        /// Page count derived from the last successful reply's total; it is 0 when the reply has no
        /// books, which disables both page buttons.
        /// </summary>
        private int pageCount;
        /// <summary>
        /// Chooses whether the page buttons call searchData or loadData, so paging stays in
        /// whichever mode produced the current rows.
        /// </summary>
        private bool isSearchMode;
        /// <summary>
        /// Trimmed keyword kept from the last accepted search, so paging reuses it even if the text
        /// box has been edited since.
        /// </summary>
        private string searchKey = string.Empty;
        /// <summary>
        /// Used only to turn the reply's total into pageCount; it is never sent with a request.
        /// </summary>
        private const int pageSize = 20;
        #endregion

        public FrmBookStore()
        {
            InitializeComponent();
        }

        private void FrmBookStore_Shown(object sender, EventArgs e)
        {

            DSkinTreeViewNode root = new DSkinTreeViewNode();
            root.CheckBoxCheckedNormal = null;
            root.CheckState = CheckState.Checked;
            root.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            root.Text = "最近更新";
            root.ShowCheckBox = false;
            root.ShowIcon=true;
            root.Icon = Resources.icon_cate_6;

            dSkinTreeView1.Nodes.Add(root);

            // Must run before any bindList call, because each row adds six cells by position and
            // they have to line up with these six columns.
            initDataGridView();
            // The tree request is started after the fixed node has been added, so the category
            // nodes are appended below it.
            loadTreeData();
        }

        /// <summary>
        /// 获取分类树
        /// </summary>
        public void loadTreeData()
        {
            // HideRetry runs before ShowLoading so that a retry first clears the error layer left
            // by the previous failure.
            HideRetry();
            ShowLoading();
            ParamObject paramO = new ParamObject();
            // p5 is sent as the "sid" value of the catalogue request.
            paramO.p5 = 4;
            TaskTools task = new TaskTools();
            // asyncMethod builds and sends the request and asyncMethodCallback parses the reply; the
            // callback updates the tree, so it must run where the controls may be touched.
            task.Run(this, paramO, asyncMethod, asyncMethodCallback);
        }

        private string asyncMethod(object paramO)
        {
            // On any exception the empty string is returned, so the callback's XML load fails and
            // the user sees that error.
            string result = string.Empty;
            try
            {
                ParamObject param = (ParamObject)paramO;
                // With p5 = 4 the query is "act=getcrierioncatalog&all=1&sid=4"; it is then passed
                // through Utils.setParamData before it is sent.
                string url = string.Format("act=getcrierioncatalog&all=1&sid={0}", param.p5);

                url = Utils.setParamData(url);
                result = ServiceDataCore.getWebResponseDataStr(url, -1);
            }
            catch (Exception err)
            {
                Utils.writeLog("FrmBookStore", err.ToString());
            }

            return result;
        }

        private void asyncMethodCallback(string result)
        {
            bool isSuccess = false;
            try
            {
                StringReader stream = new StringReader(result);
                XmlDocument xmlDoc = new XmlDocument();
                // Setting the resolver to null stops the parser from fetching external DTDs or
                // entities named in the service response.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(stream);

                XmlNode root = xmlDoc.SelectSingleNode("root");
                // A response carrying an "error" element under "root" is treated as a service
                // failure; its "result" attribute is the text shown to the user. A response with
                // no "root" element makes root null here, and the catch below reports that.
                if (root.SelectSingleNode("error") == null)
                {
                    // Only the children of "root" are handed to expandNode; each of them becomes a
                    // top-level node, and deeper levels are handled by its recursion.
                    XmlNodeList nodeList = ServiceDataCore.GetListByNode("root", xmlDoc);

                    // Category nodes are appended after the fixed "最近更新" entry added on Shown, so
                    // that entry always stays first.
                    expandNode(dSkinTreeView1.Nodes, nodeList);
                    isSuccess = true;
                }
                else
                {
                    // If the error element has no "result" attribute, this line throws, and the
                    // catch below shows the generic network message.
                    string errorStr = root.SelectSingleNode("error").Attributes["result"].Value;
                    MessageBox.Show(errorStr);
                    // Retry type 1 belongs to the category request; bindList uses 2 for searches
                    // and 3 for listings.
                    ShowRetry(1, errorStr, this);
                }
            }
            catch (Exception err)
            {
                // The full exception text is shown first, then the retry layer with a fixed
                // message.
                MessageBox.Show(err.ToString());
                ShowRetry(1, "获取分类失败,请检查网络后重试", this);
            }


            // HideLoading runs after the try/catch, so the busy indicator is cleared whether
            // parsing succeeds or fails.
            HideLoading();
            // 分类加载成功后选中最近更新(由AfterSelect列出最新书籍)
            if (isSuccess)
            {
                // With nothing selected, assigning Nodes[0] raises AfterSelect, which lists page
                // 0. When a node is already selected, as on a retried load, loadData(0) is called
                // directly instead.
                if (dSkinTreeView1.SelectedNode == null)
                {
                    dSkinTreeView1.SelectedNode = dSkinTreeView1.Nodes[0];
                }
                else
                {
                    loadData(0);
                }
            }
        }


        /// <summary>
        /// Recursively adds one tree node per element, with the "text" attribute as caption and the
        /// "id" attribute as Tag.
        /// </summary>
        private void expandNode(DSkin.Common.Collection<DSkin.Controls.DSkinTreeViewNode> treeNodes, XmlNodeList nodeList)
        {
            //列表循环绑定
            for (int i = 0; i < nodeList.Count; i++)
            {
                // The cast requires every item in the list to be an element; a text or comment
                // node at this level throws.
                XmlElement element = (XmlElement)nodeList[i];

                DSkinTreeViewNode node = new DSkinTreeViewNode();
                // Missing "text", "id" or "childCount" attributes throw here and stop the loop;
                // nodes already added stay in the tree, and the callback's catch reports the
                // failure.
                node.Text = element.Attributes["text"].Value;
                node.Tag = element.Attributes["id"].Value;
                node.ShowIcon = false;

                // Only these main category ids get an icon; all other ids keep ShowIcon false.
                switch (Utils.StrToInt(element.Attributes["id"].Value))
                {
                    case 37:
                        node.Icon = Resources.icon_cate_2;
                        node.ShowIcon = true;
                        break;
                    case 38:
                        node.Icon = Resources.icon_cate_5;
                        node.ShowIcon = true;
                        break;
                    case 70:
                        node.Icon = Resources.icon_cate_0;
                        node.ShowIcon = true;
                        break;
                    case 80:
                        node.Icon = Resources.icon_cate_3;
                        node.ShowIcon = true;
                        break;
                    case 84:
                        node.Icon = Resources.icon_cate_7;
                        node.ShowIcon = true;
                        break;
                    case 88:
                        node.Icon = Resources.icon_cate_4;
                        node.ShowIcon = true;
                        break;
                    case 103:
                        node.Icon = Resources.icon_cate_1;
                        node.ShowIcon = true;
                        break;
                    case 119:
                        node.Icon = Resources.icon_cate_8;
                        node.ShowIcon = true;
                        break;
                }

                node.CheckBoxCheckedNormal = null;
                node.CheckState = CheckState.Checked;
                node.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                node.ShowCheckBox = false;
                // The node is added before its children are built, so the recursion fills
                // node.Nodes of a node that is already in the tree.
                treeNodes.Add(node);

                // Children are read only when childCount is above zero, so an element that has
                // child nodes but a childCount of "0" shows as a leaf.
                if (Utils.StrToInt(element.Attributes["childCount"].Value) > 0)
                {
                    // The children are passed as ChildNodes, so the element cast at the top of the
                    // loop also requires every child node to be an element.
                    expandNode(node.Nodes, element.ChildNodes);
                }
            }
        }

        #region 书籍列表
        /// <summary>
        /// 当前选中分类的id(最近更新为0)
        /// </summary>
        private int getSelectedCid()
        {
            TreeNode node = dSkinTreeView1.SelectedNode;
            // The Tag is the "id" string that expandNode stored; it is converted with
            // Utils.StrToInt each time it is read.
            return node == null ? 0 : Utils.StrToInt(node.Tag);
        }

        //点击分类节点
        private void dSkinTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            loadData(0);
        }

        /// <summary>
        /// 列出选中分类的书籍(第page页,从0开始)
        /// </summary>
        public void loadData(int page)
        {
            isSearchMode = false;
            // Selecting the category with id 37 requests "act=getcrierionlist&cid=37&page=0".
            // Retry type 3 marks a plain listing for the retry layer.
            requestList(string.Format("act=getcrierionlist&cid={0}&page={1}", getSelectedCid(), page), page, 3);
        }

        /// <summary>
        /// 按搜索框的关键字搜索,isSearchCate为真时只在当前分类中搜索
        /// </summary>
        public void loadDataSearch(bool isSearchCate)
        {
            this.isSearchCate = isSearchCate;
            // A blank or whitespace-only keyword stops here with a message, before searchKey or
            // the list change; isSearchCate has already been overwritten by then.
            if (string.IsNullOrEmpty(txt_search.Text.Trim()))
            {
                MessageBox.Show("请输入搜索关键字");
                return;
            }
            searchKey = txt_search.Text.Trim();
            searchData(0);
        }

        //搜索第page页
        private void searchData(int page)
        {
            isSearchMode = true;
            // EscapeDataString keeps spaces, "&" or "=" in the keyword from breaking the query. A
            // search for "a b" across all categories becomes
            // "act=searchcrierion&key=a%20b&cid=0&page=0".
            requestList(string.Format("act=searchcrierion&key={0}&cid={1}&page={2}", Uri.EscapeDataString(searchKey), isSearchCate ? getSelectedCid() : 0, page), page, 2);
        }

        /// <summary>
        /// 后台请求书籍列表,retryType为失败时重试层的类型(2搜索,3列表)
        /// </summary>
        private void requestList(string query, int page, int retryType)
        {
            HideRetry();
            ShowLoading();
            ParamObject paramO = new ParamObject();
            paramO.p1 = query;
            TaskTools task = new TaskTools();
            // The lambda captures page and retryType, so bindList knows which page the reply
            // belongs to. curPage changes only after a successful bind, so a failed request leaves
            // paging where it was.
            task.Run(this, paramO, asyncListMethod, result => bindList(result, page, retryType));
        }

        private string asyncListMethod(object paramO)
        {
            string result = string.Empty;
            try
            {
                // The whole query string built by loadData or searchData arrives in p1; any
                // exception leaves result empty, and bindList's load then fails into its catch.
                string url = Utils.setParamData(((ParamObject)paramO).p1);
                result = ServiceDataCore.getWebResponseDataStr(url, -1);
            }
            catch (Exception err)
            {
                Utils.writeLog("FrmBookStore", err.ToString());
            }
            return result;
        }

        //绑定列表 列:0书名 1分类 2版本 3大小 4更新日期 5收藏
        private void bindList(string result, int page, int retryType)
        {
            // Chooses the message for the generic failure path: searches (type 2) get the search
            // text, and listings get the data-load text.
            string failText = retryType == 2 ? "搜索失败,请检查网络后重试" : "数据加载失败,请检查网络后重试";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(new StringReader(result));
                XmlNode root = xmlDoc.SelectSingleNode("root");
                // A service error shows the retry layer with the service's own text and returns
                // before the grid is cleared, so the old rows stay as they were.
                if (root.SelectSingleNode("error") != null)
                {
                    ShowRetry(retryType, root.SelectSingleNode("error").Attributes["result"].Value, this);
                    return;
                }
                // Rows are cleared only after the reply has parsed without an error element, so a
                // failed page never leaves an empty grid.
                dgv_book.Rows.Clear();
                foreach (XmlElement book in root.SelectNodes("book"))
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    dgvr.Height = 30;
                    // The whole XmlElement is kept on the row so the collect click can later read
                    // every attribute of the book.
                    dgvr.Tag = book;
                    TextAndImageCell tt = new TextAndImageCell();
                    // GetAttribute returns an empty string for a missing attribute, so an
                    // incomplete book element yields blank cells instead of an exception.
                    tt.Value = book.GetAttribute("name");
                    tt.Image = Utils.getBookType(book.GetAttribute("typeid"));
                    dgvr.Cells.Add(tt);
                    DataGridViewLabelCell tt2 = new DataGridViewLabelCell();
                    tt2.Color = ServiceDataCore.setSpecialBackColor(book.GetAttribute("catalogid"));
                    tt2.Text = ServiceDataCore.getCatalogName(book.GetAttribute("catalogid"));
                    dgvr.Cells.Add(tt2);
                    DataGridViewTextBoxCell tt3 = new DataGridViewTextBoxCell();
                    tt3.Value = book.GetAttribute("version");
                    dgvr.Cells.Add(tt3);
                    DataGridViewTextBoxCell tt4 = new DataGridViewTextBoxCell();
                    tt4.Value = book.GetAttribute("size");
                    dgvr.Cells.Add(tt4);
                    DataGridViewTextBoxCell tt5 = new DataGridViewTextBoxCell();
                    tt5.Value = book.GetAttribute("updatedate");
                    dgvr.Cells.Add(tt5);
                    DataGridViewActionButtonCell tt6 = new DataGridViewActionButtonCell();
                    // 已收藏的书籍不能重复收藏
                    bool isCollected = UtilsData.findDataRow(book.GetAttribute("id"), Global.collectTable) != null;
                    tt6.textModify = isCollected ? "已收藏" : "收藏";
                    tt6.textDelete = "";
                    tt6.enabledModify = !isCollected;
                    dgvr.Cells.Add(tt6);
                    dgv_book.Rows.Add(dgvr);
                }
                // A reply without a "total" attribute counts as 0 books, which gives 0 pages.
                int total = Utils.StrToInt(root.Attributes["total"] == null ? "0" : root.Attributes["total"].Value);
                curPage = page;
                // Ceiling division: total 45 gives (45 + 19) / 20 = 3 pages, total 40 gives 59 /
                // 20 = 2, and total 0 gives 0.
                pageCount = (total + pageSize - 1) / pageSize;
                // With total 45 and page index 2, the label reads "共45本  第3/3页"; with no books it
                // reads page 0/0 instead of 1/0.
                lbl_page.Text = string.Format("共{0}本  第{1}/{2}页", total, pageCount == 0 ? 0 : curPage + 1, pageCount);
                btn_prevPage.Enabled = curPage > 0;
                // Next is disabled on the last page; with pageCount 0 the test is 0 < -1, so it is
                // disabled as well.
                btn_nextPage.Enabled = curPage < pageCount - 1;
                // The busy indicator is cleared only on this success path; both failure paths hand
                // over to ShowRetry.
                HideLoading();
            }
            catch (Exception err)
            {
                Utils.writeLog("FrmBookStore", err.ToString());
                ShowRetry(retryType, failText, this);
            }
        }

        //初始化表格
        private void initDataGridView()
        {
            // The column order here must match the cell order in bindList; only the title column
            // is left without a fixed width.
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.HeaderText = "书名";
            dgv_book.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "分类";
            col2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col2.Width = 110;
            dgv_book.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "版本";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col3.Width = 110;
            dgv_book.Columns.Add(col3);
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "大小";
            col4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col4.Width = 70;
            dgv_book.Columns.Add(col4);
            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = "更新日期";
            col5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col5.Width = 100;
            dgv_book.Columns.Add(col5);
            DataGridViewActionButtonColumn col6 = new DataGridViewActionButtonColumn();
            col6.HeaderText = "操作";
            col6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col6.Width = 80;
            dgv_book.Columns.Add(col6);
        }

        //收藏
        private void dgv_book_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on anything but the button cell's modify button are ignored.
            if (!DataGridViewActionButtonCell.IsModifyButtonClick(sender, e))
            {
                return;
            }
            DataGridViewActionButtonCell btnCell = (DataGridViewActionButtonCell)dgv_book.Rows[e.RowIndex].Cells[e.ColumnIndex];
            XmlElement book = (XmlElement)dgv_book.Rows[e.RowIndex].Tag;
            int bookId = Utils.StrToInt(book.GetAttribute("id"));
            // The disabled-button test and the collectTable lookup together stop a second insert
            // for a book that is already collected, even if a stale row still shows an enabled
            // button.
            if (!btnCell.enabledModify || UtilsData.findDataRow(bookId, Global.collectTable) != null)
            {
                return;
            }
            try
            {
                // Values go in as SQLite parameters, with typeid and catalogid converted to
                // integers through Utils.StrToInt.
                string sql = "insert into collectlist (bookid,name,typeid,catalogid,version,size,createdate) values (@bookid,@name,@typeid,@catalogid,@version,@size,@createdate)";
                SQLiteParameter[] param = new SQLiteParameter[]{
                    new SQLiteParameter("@bookid", bookId),
                    new SQLiteParameter("@name", book.GetAttribute("name")),
                    new SQLiteParameter("@typeid", Utils.StrToInt(book.GetAttribute("typeid"))),
                    new SQLiteParameter("@catalogid", Utils.StrToInt(book.GetAttribute("catalogid"))),
                    new SQLiteParameter("@version", book.GetAttribute("version")),
                    new SQLiteParameter("@size", book.GetAttribute("size")),
                    new SQLiteParameter("@createdate", DateTime.Now)
                };
                SQLiteDBHelper.ExecuteNonQuery(sql, param);
                // The stored row is read back with "select *" so collectTable receives the table's
                // own column order and stored values; Rows.Add(object[]) maps them by position. If
                // the read returns no row, Rows[0] throws and the catch shows the failure message.
                Global.collectTable.Rows.Add(SQLiteDBHelper.ExecuteDataTable("select * from collectlist where bookid=@bookid", new SQLiteParameter[] { new SQLiteParameter("@bookid", bookId) }).Rows[0].ItemArray);
                btnCell.textModify = "已收藏";
                btnCell.enabledModify = false;
                // Changing textModify and enabledModify does not repaint the cell by itself, so it
                // is invalidated to show "已收藏" at once.
                dgv_book.InvalidateCell(btnCell);
            }
            catch (Exception err)
            {
                Utils.writeLog("FrmBookStore", err.ToString());
                MessageBox.Show("收藏失败,请重试或联系客服");
            }
        }

        private void btn_searchAll_Click(object sender, EventArgs e)
        {
            // False sends cid=0 with the search, which searches across all categories.
            loadDataSearch(false);
        }

        private void btn_searchCate_Click(object sender, EventArgs e)
        {
            // True sends the selected category's id, so the search stays inside the current
            // category.
            loadDataSearch(true);
        }

        //上一页
        private void btn_prevPage_Click(object sender, EventArgs e)
        {
            // The index check repeats the button's Enabled rule and keeps a click from going below
            // page 0.
            if (curPage > 0)
            {
                // The same mode that produced the current rows is reissued; a search page keeps
                // the stored searchKey and isSearchCate.
                if (isSearchMode) searchData(curPage - 1); else loadData(curPage - 1);
            }
        }

        //下一页
        private void btn_nextPage_Click(object sender, EventArgs e)
        {
            // Stops at the last page; with pageCount 0 no request is made.
            if (curPage < pageCount - 1)
            {
                if (isSearchMode) searchData(curPage + 1); else loadData(curPage + 1);
            }
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base.Dispose still runs when disposing
            // is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            dSkinSplitContainer1 = new DSkin.Controls.DSkinSplitContainer();
            dSkinTreeView1 = new DSkin.Controls.DSkinTreeView();
            pnl_search = new System.Windows.Forms.Panel();
            txt_search = new DSkin.Controls.DSkinTextBox();
            btn_searchAll = new DevComponents.DotNetBar.ButtonX();
            btn_searchCate = new DevComponents.DotNetBar.ButtonX();
            dgv_book = new LANRETO.Custom.DataGridViewCustome();
            pnl_page = new DevComponents.DotNetBar.PanelEx();
            btn_prevPage = new DevComponents.DotNetBar.ButtonX();
            btn_nextPage = new DevComponents.DotNetBar.ButtonX();
            lbl_page = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(dSkinSplitContainer1)).BeginInit();
            dSkinSplitContainer1.Panel1.SuspendLayout();
            dSkinSplitContainer1.Panel2.SuspendLayout();
            pnl_search.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgv_book)).BeginInit();
            pnl_page.SuspendLayout();
            dSkinSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dSkinTreeView1)).BeginInit();
            SuspendLayout();
            // 
            // dSkinSplitContainer1
            // 
            dSkinSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            dSkinSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            dSkinSplitContainer1.Location = new System.Drawing.Point(4, 0);
            dSkinSplitContainer1.Margin = new System.Windows.Forms.Padding(0);
            dSkinSplitContainer1.Name = "dSkinSplitContainer1";
            // 
            // dSkinSplitContainer1.Panel1
            // 
            dSkinSplitContainer1.Panel1.Controls.Add(dSkinTreeView1);
            dSkinSplitContainer1.Panel1MinSize = 180;
            // 
            // dSkinSplitContainer1.Panel2
            // 
            dSkinSplitContainer1.Panel2.Controls.Add(dgv_book);
            dSkinSplitContainer1.Panel2.Controls.Add(pnl_page);
            dSkinSplitContainer1.Panel2.Controls.Add(pnl_search);
            dSkinSplitContainer1.Size = new System.Drawing.Size(1099, 735);
            dSkinSplitContainer1.SplitterDistance = 200;
            dSkinSplitContainer1.SplitterWidth = 6;
            dSkinSplitContainer1.TabIndex = 1;
            // 
            // dSkinTreeView1
            // 
            dSkinTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            dSkinTreeView1.IconSize = new System.Drawing.Size(18, 18);
            dSkinTreeView1.Location = new System.Drawing.Point(0, 0);
            dSkinTreeView1.Name = "dSkinTreeView1";
            dSkinTreeView1.ShowCheckBox = false;
            dSkinTreeView1.Size = new System.Drawing.Size(200, 735);
            dSkinTreeView1.TabIndex = 0;
            dSkinTreeView1.Text = "dSkinTreeView1";
            dSkinTreeView1.AfterSelect += new TreeViewEventHandler(dSkinTreeView1_AfterSelect);
            // 
            // pnl_search
            // 
            pnl_search.BackColor = System.Drawing.Color.White;
            pnl_search.Controls.Add(txt_search);
            pnl_search.Controls.Add(btn_searchAll);
            pnl_search.Controls.Add(btn_searchCate);
            pnl_search.Dock = System.Windows.Forms.DockStyle.Top;
            pnl_search.Location = new System.Drawing.Point(0, 0);
            pnl_search.Name = "pnl_search";
            pnl_search.Size = new System.Drawing.Size(893, 40);
            pnl_search.TabIndex = 0;
            // 
            // txt_search
            // 
            txt_search.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txt_search.Font = new Font("宋体", 10.5F);
            txt_search.Location = new System.Drawing.Point(11, 9);
            txt_search.Name = "txt_search";
            txt_search.Size = new System.Drawing.Size(260, 23);
            txt_search.TabIndex = 0;
            txt_search.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txt_search.WaterText = "请输入书名关键字";
            txt_search.WaterTextOffset = new System.Drawing.Point(0, 2);
            // 
            // btn_searchAll
            // 
            btn_searchAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn_searchAll.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btn_searchAll.Location = new System.Drawing.Point(283, 9);
            btn_searchAll.Name = "btn_searchAll";
            btn_searchAll.Size = new System.Drawing.Size(75, 23);
            btn_searchAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            btn_searchAll.TabIndex = 1;
            btn_searchAll.Text = "搜索全部";
            btn_searchAll.Click += new EventHandler(btn_searchAll_Click);
            // 
            // btn_searchCate
            // 
            btn_searchCate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn_searchCate.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btn_searchCate.Location = new System.Drawing.Point(366, 9);
            btn_searchCate.Name = "btn_searchCate";
            btn_searchCate.Size = new System.Drawing.Size(110, 23);
            btn_searchCate.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            btn_searchCate.TabIndex = 2;
            btn_searchCate.Text = "在当前分类中搜索";
            btn_searchCate.Click += new EventHandler(btn_searchCate_Click);
            // 
            // dgv_book
            // 
            dgv_book.DefaultCellStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dgv_book.Dock = System.Windows.Forms.DockStyle.Fill;
            dgv_book.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            dgv_book.Location = new System.Drawing.Point(0, 40);
            dgv_book.Name = "dgv_book";
            dgv_book.RowTemplate.Height = 23;
            dgv_book.Size = new System.Drawing.Size(893, 662);
            dgv_book.TabIndex = 1;
            dgv_book.CellMouseClick += new DataGridViewCellMouseEventHandler(dgv_book_CellMouseClick);
            // 
            // pnl_page
            // 
            pnl_page.CanvasColor = System.Drawing.SystemColors.Control;
            pnl_page.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            pnl_page.Controls.Add(lbl_page);
            pnl_page.Controls.Add(btn_nextPage);
            pnl_page.Controls.Add(btn_prevPage);
            pnl_page.DisabledBackColor = System.Drawing.Color.Empty;
            pnl_page.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnl_page.Location = new System.Drawing.Point(0, 702);
            pnl_page.Name = "pnl_page";
            pnl_page.Size = new System.Drawing.Size(893, 33);
            pnl_page.Style.Alignment = System.Drawing.StringAlignment.Center;
            pnl_page.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            pnl_page.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            pnl_page.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            pnl_page.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            pnl_page.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            pnl_page.Style.GradientAngle = 90;
            pnl_page.TabIndex = 2;
            // 
            // btn_prevPage
            // 
            btn_prevPage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn_prevPage.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btn_prevPage.Enabled = false;
            btn_prevPage.Location = new System.Drawing.Point(11, 6);
            btn_prevPage.Name = "btn_prevPage";
            btn_prevPage.Size = new System.Drawing.Size(75, 23);
            btn_prevPage.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            btn_prevPage.TabIndex = 0;
            btn_prevPage.Text = "上一页";
            btn_prevPage.Click += new EventHandler(btn_prevPage_Click);
            // 
            // btn_nextPage
            // 
            btn_nextPage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn_nextPage.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btn_nextPage.Enabled = false;
            btn_nextPage.Location = new System.Drawing.Point(92, 6);
            btn_nextPage.Name = "btn_nextPage";
            btn_nextPage.Size = new System.Drawing.Size(75, 23);
            btn_nextPage.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            btn_nextPage.TabIndex = 1;
            btn_nextPage.Text = "下一页";
            btn_nextPage.Click += new EventHandler(btn_nextPage_Click);
            // 
            // lbl_page
            // 
            lbl_page.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lbl_page.Location = new System.Drawing.Point(185, 6);
            lbl_page.Name = "lbl_page";
            lbl_page.Size = new System.Drawing.Size(300, 23);
            lbl_page.TabIndex = 2;
            // 
            // FrmBookStore
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            BorderWidth = 0;
            CanResize = false;
            ClientSize = new System.Drawing.Size(1107, 739);
            ControlBox = false;
            Controls.Add(dSkinSplitContainer1);
            IsLayeredWindowForm = false;
            Name = "FrmBookStore";
            Padding = new System.Windows.Forms.Padding(0, -30, 0, 0);
            Text = "";
            Shown += new EventHandler(FrmBookStore_Shown);
            Controls.SetChildIndex(dSkinSplitContainer1, 0);
            dSkinSplitContainer1.Panel1.ResumeLayout(false);
            dSkinSplitContainer1.Panel2.ResumeLayout(false);
            pnl_search.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dgv_book)).EndInit();
            pnl_page.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dSkinSplitContainer1)).EndInit();
            dSkinSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dSkinTreeView1)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
