/*
 * The bookshelf form shows local categories with book counts in a tree on the left and the
 * selected category's downloaded books in a grid on the right. Counts come from a SQLite query.
 * The book list comes from the in-memory Global.nativeBookTable: a delegate BeginInvoke filters it
 * on a pool thread, and the result is marshalled back to the UI thread to build the grid rows.
 * curCid links the two sides; a tree click or refreshTree sets it and the list load reads it. Edit
 * mode shows the check column, the header select-all box and the delete and move buttons. Deleting
 * removes a book's folder, its database row and its in-memory row, then refreshForm reloads both
 * sides. The static instance lets other code reach the live form and is cleared on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using LANRETO.Custom;
using utility;

namespace LANRETO
{
    /// <summary>
    /// 书架:左侧本地分类(带书籍数量),右侧所选分类的已下载书籍
    /// </summary>
    public class FormBookShelf : BaseDSkinForm
    {
        #region 字段
        /// <summary>
        /// 当前书架窗体(下载完成时刷新分类数量用)
        /// </summary>
        public static FormBookShelf instance;

        //制作绑定方法的委托
        private delegate bool loadListDelegate(out DataTable dt, out string message);

        /// <summary>
        /// Used with Invoke to run bindListData on the grid's UI thread.
        /// </summary>
        private delegate void bindListDelegate(DataTable dt);

        //委托方法所需参数
        string message;

        /// <summary>
        /// 当前分类Sid
        /// </summary>
        private int curCid = 1;

        //全选框
        protected System.Windows.Forms.CheckBox chk;

        //空数据层
        private emptyLayer emptyLayer = new emptyLayer();
        #endregion

        //构造方法
        public FormBookShelf()
        {
            // The most recently constructed bookshelf becomes the static instance.
            instance = this;
            InitializeComponent();
            // 表格列在构造时建好,主窗体切换到书架时即可刷新列表
            initDataGridView();
            // This must come after initDataGridView, because setEditMode uses chk and column 0,
            // which that method creates.
            setEditMode(false);
        }

        //窗体首次弹出后
        private void FormBookShelf_Shown(object sender, EventArgs e)
        {
            // Shown fires once, so the first load of the tree and list happens here.
            refreshTree();
            loadListDataAsync();
        }

        #region 分类树
        /// <summary>
        /// 重建分类树,节点文字为 名称(书籍数量),保持当前选中分类
        /// </summary>
        public void refreshTree()
        {
            // 数量按数据库统计: 下载完成时先写库再通知刷新
            DataTable dt = SQLiteDBHelper.ExecuteDataTable("select a.sid,a.name,(select count(*) from nativebooklist b where b.nativecid=a.sid) as num from booklocalcatalog a order by a.sid", null);
            // Rows come in sid order and reuse existing tree nodes by position, so the selected
            // node object survives a refresh.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // 已有节点按顺序重用,选中状态因此保留
                Node item = i < cata_tree.Nodes.Count ? cata_tree.Nodes[i] : null;
                if (item == null)
                {
                    item = new Node();
                    cata_tree.Nodes.Add(item);
                }
                // The sid is stored as the node's DataKey string and read back with
                // Utils.StrToInt.
                item.DataKey = dt.Rows[i]["sid"].ToString();
                // Example: category name 小说 with 3 rows in nativebooklist shows as 小说(3).
                item.Text = dt.Rows[i]["name"] + "(" + dt.Rows[i]["num"] + ")";
            }
            // If the current category no longer exists, select the first node and update curCid so
            // the list loads that category. With no categories at all, selected stays null.
            Node selected = cata_tree.FindNodeByDataKey(curCid.ToString());
            if (selected == null && cata_tree.Nodes.Count > 0)
            {
                selected = cata_tree.Nodes[0];
                curCid = Utils.StrToInt(selected.DataKey);
            }
            cata_tree.SelectedNode = selected;
        }

        //点击分类
        private void cata_tree_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // Edit mode is left before the reload because the rows and their check cells are
            // rebuilt.
            curCid = Utils.StrToInt(e.Node.DataKey);
            setEditMode(false);
            loadListDataAsync();
        }
        #endregion

        #region 书籍列表
        //异步加载书籍列表
        public void loadListDataAsync()
        {
            // Delegate BeginInvoke runs loadListData on a thread-pool thread (a .NET Framework
            // feature). Its results are collected only through EndInvoke in loadListDataComplete.
            loadListDelegate dele = new loadListDelegate(loadListData);
            DataTable dt;
            // The local dt passed here is never filled; the real table comes back through
            // EndInvoke. The state string is not read by the callback.
            dele.BeginInvoke(out dt, out message, new AsyncCallback(loadListDataComplete), "AsycState:OK");
        }
        //线程处理方法:从本地书籍表中取当前分类的书籍
        private bool loadListData(out DataTable dt, out string message)
        {
            try
            {
                // Clone copies only the schema. Matching rows are imported into it, so the grid is
                // built from a separate snapshot. curCid is read on the worker thread when this
                // runs.
                dt = Global.nativeBookTable.Clone();
                // The filter is nativecid=<current sid>, sorted with the newest download first.
                foreach (DataRow row in Global.nativeBookTable.Select("nativecid=" + curCid, "downloaddate desc"))
                {
                    dt.ImportRow(row);
                }
                message = "success";
                return true;
            }
            catch (Exception ex)
            {
                dt = null;
                message = ex.Message;
                return false;
            }
        }
        //回调主线程
        private void loadListDataComplete(IAsyncResult result)
        {
            // The callback receives only the IAsyncResult, so the delegate is recovered from it to
            // call EndInvoke with the same out parameters.
            loadListDelegate del = (loadListDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            DataTable dt;
            bool flag = del.EndInvoke(out dt, out message, result);
            // When loading fails, nothing is bound and the error text stays in message.
            if (flag)
            {
                // The callback normally runs on the pool thread, so Invoke marshals the binding to
                // the UI thread and waits for it to finish.
                if (dgv_book.InvokeRequired)
                {
                    bindListDelegate del2 = new bindListDelegate(bindListData);
                    dgv_book.Invoke(del2, new object[] { dt });
                }
                else
                {
                    bindListData(dt);
                }
            }
        }
        //绑定数据 列:0勾选 1书名 2版本 3大小 4下载日期 5阅读/删除 6bookid
        private void bindListData(DataTable dt)
        {
            dgv_book.Rows.Clear();
            chk.Checked = false;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Cells are added in the same order as the columns from initDataGridView. Other
                // code reads the check value from Cells[0] and the bookid from Cells[6].
                DataGridViewRow dgvr = new DataGridViewRow();
                dgvr.Height = 30;
                DataGridViewCheckBoxCell check = new DataGridViewCheckBoxCell();
                // An explicit false is required because getCheckedBookIds and
                // dgv_book_CellContentClick cast this value to bool.
                check.Value = false;
                check.ReadOnly = false;
                dgvr.Cells.Add(check);
                TextAndImageCell tt = new TextAndImageCell();
                tt.Value = dt.Rows[i]["name"];
                tt.Image = Utils.getBookType(dt.Rows[i]["typeid"]);
                dgvr.Cells.Add(tt);
                DataGridViewTextBoxCell tt2 = new DataGridViewTextBoxCell();
                tt2.Value = dt.Rows[i]["version"];
                dgvr.Cells.Add(tt2);
                DataGridViewTextBoxCell tt3 = new DataGridViewTextBoxCell();
                tt3.Value = dt.Rows[i]["size"];
                dgvr.Cells.Add(tt3);
                DataGridViewTextBoxCell tt4 = new DataGridViewTextBoxCell();
                // A DateTime is shown to the minute as yyyy-MM-dd HH:mm; any other value falls
                // back to ToString.
                tt4.Value = dt.Rows[i]["downloaddate"] is DateTime ? ((DateTime)dt.Rows[i]["downloaddate"]).ToString("yyyy-MM-dd HH:mm") : dt.Rows[i]["downloaddate"].ToString();
                dgvr.Cells.Add(tt4);
                DataGridViewActionButtonCell tt5 = new DataGridViewActionButtonCell();
                tt5.textModify = "阅读";
                tt5.textDelete = "删除";
                dgvr.Cells.Add(tt5);
                DataGridViewTextBoxCell tt6 = new DataGridViewTextBoxCell();
                tt6.Value = dt.Rows[i]["bookid"];
                dgvr.Cells.Add(tt6);
                dgv_book.Rows.Add(dgvr);
            }
            if (dt.Rows.Count > 0)
            {
                emptyLayer.Visible = false;
            }
            else
            {
                pnl_right.Controls.Add(emptyLayer);
                emptyLayer.BringToFront();
                // The layer is hidden while it is configured, then ShowLayer displays it over the
                // grid's size.
                emptyLayer.Visible = false;
                emptyLayer.Message = "暂无书籍";
                emptyLayer.resetPosition(0, 0, dgv_book.Width, dgv_book.Height);
                // Tells the empty layer that the bookshelf screen owns it.
                emptyLayer.SourceType = (int)COMMON.CHECK_NET_FROM.BOOKSHELF;
                emptyLayer.frmSource = this;
                emptyLayer.ShowLayer();
            }
        }
        /// <summary>
        /// 重新加载当前分类的书籍,同时刷新分类数量
        /// (下载线程先通知数量变化、后把书籍加入内存表,切换到书架时在这里补上)
        /// </summary>
        public void refreshForm()
        {
            // The tree is refreshed synchronously, then the list reload starts in the background.
            refreshTree();
            loadListDataAsync();
        }
        //初始化表格
        private void initDataGridView()
        {
            // Column 0 is the check column. It stays hidden until edit mode.
            DataGridViewCheckBoxColumn col1 = new DataGridViewCheckBoxColumn();
            col1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col1.Width = 24;
            col1.ThreeState = false;
            col1.ReadOnly = false;
            col1.Visible = false;
            dgv_book.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "书名";
            dgv_book.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "版本";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col3.Width = 120;
            dgv_book.Columns.Add(col3);
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "大小";
            col4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col4.Width = 70;
            dgv_book.Columns.Add(col4);
            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = "下载日期";
            col5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col5.Width = 130;
            dgv_book.Columns.Add(col5);
            // Column 5 is the read/delete column. Each row supplies its own
            // DataGridViewActionButtonCell with the captions.
            DataGridViewActionButtonColumn col6 = new DataGridViewActionButtonColumn();
            col6.HeaderText = "操作";
            col6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col6.Width = 120;
            dgv_book.Columns.Add(col6);
            DataGridViewTextBoxColumn col7 = new DataGridViewTextBoxColumn();
            // Column 6 is hidden and holds the bookid used by reading, deleting and moving.
            col7.HeaderText = "bookId";
            col7.Visible = false;
            dgv_book.Columns.Add(col7);

            // 全选框放在勾选列的列头上,只在编辑状态显示
            chk = new System.Windows.Forms.CheckBox();
            // chk lives in the grid's own Controls so it can sit over the check column's header.
            // setEditMode positions it.
            chk.Width = 14;
            chk.Height = 14;
            chk.Visible = false;
            chk.Click += new EventHandler(this.checkBox_Click);
            dgv_book.Controls.Add(chk);
        }
        #endregion

        #region 编辑
        //切换编辑状态(是否显示勾选列、删除和移动按钮)
        private void setEditMode(bool edit)
        {
            // The column is made visible first, because a hidden column has no header display
            // rectangle to position chk against.
            dgv_book.Columns[0].Visible = edit;
            // 勾选列显示后再定位全选框(隐藏的列取不到列头位置)
            System.Drawing.Rectangle rect = dgv_book.GetCellDisplayRectangle(0, -1, true);
            // The 4 and 9 pixel offsets place the 14-pixel box inside the 24-pixel-wide header
            // cell.
            chk.Left = rect.Left + 4;
            chk.Top = rect.Top + 9;
            chk.Visible = edit;
            chk.Checked = false;
            btn_delete.Visible = edit;
            btn_move.Visible = edit;
            btn_edit.Text = edit ? "取消" : "编辑";
        }
        //编辑、取消按钮
        private void btn_edit_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the state: 编辑 means not editing, so a click enters
            // edit mode; 取消 leaves it.
            setEditMode(btn_edit.Text == "编辑");
        }
        //全选
        private void checkBox_Click(object sender, EventArgs e)
        {
            // At Click time, cb.Checked already holds the new state, which is copied to every row.
            CheckBox cb = (CheckBox)sender;
            for (int i = 0; i < dgv_book.Rows.Count; i++)
            {
                (dgv_book.Rows[i].Cells[0] as DataGridViewCheckBoxCell).Value = cb.Checked;
            }
        }
        //勾选记录
        private void dgv_book_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                DataGridViewCheckBoxCell cell = dgv_book.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell;
                // The stored value is flipped directly, relying on the bool set in bindListData.
                cell.Value = !(bool)cell.Value;
            }
        }
        //取勾选书籍的bookid
        private List<string> getCheckedBookIds()
        {
            List<string> bookIdList = new List<string>();
            for (int i = 0; i < dgv_book.Rows.Count; i++)
            {
                if ((bool)(dgv_book.Rows[i].Cells[0] as DataGridViewCheckBoxCell).Value)
                {
                    // The bookid is normalized through Utils.StrToInt before it is collected as a
                    // string.
                    bookIdList.Add(Utils.StrToInt(dgv_book.Rows[i].Cells[6].Value).ToString());
                }
            }
            return bookIdList;
        }
        //批量删除
        private void btn_delete_Click(object sender, EventArgs e)
        {
            List<string> bookIdList = getCheckedBookIds();
            if (bookIdList.Count == 0)
            {
                MessageBox.Show("当前未选择数据,请选择数据后重试");
                return;
            }
            // Each checked book is deleted in turn, then deleteBookComplete leaves edit mode and
            // refreshes once.
            if (MessageBox.Show("确定删除所选书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                for (int i = 0; i < bookIdList.Count; i++)
                {
                    deleteBook(bookIdList[i]);
                }
                deleteBookComplete(null);
            }
        }
        //移动到其他分类
        private void btn_move_Click(object sender, EventArgs e)
        {
            List<string> bookIdList = getCheckedBookIds();
            if (bookIdList.Count == 0)
            {
                MessageBox.Show("当前未选择数据,请选择数据后重试");
                return;
            }
            // The edit dialog receives this form, the current sid and the ids joined by commas,
            // e.g. "3,7,12". Edit mode is left after the modal dialog closes, whatever its result.
            FormBookEdit frm = new FormBookEdit(this, curCid, string.Join(",", bookIdList));
            frm.ShowDialog();
            setEditMode(false);
        }
        /// <summary>
        /// 删除或移动完成:退出编辑状态并刷新
        /// </summary>
        public void deleteBookComplete(object obj)
        {
            // The argument is ignored.
            setEditMode(false);
            refreshForm();
        }
        //删除书籍:书籍文件夹、nativebooklist记录和内存表记录
        private void deleteBook(object bookId)
        {
            // The in-memory row must be removed as well as the database row. The list is filtered
            // from Global.nativeBookTable, while the tree counts come from the database.
            Utils.DeleteDirectory(Utils.getBookDir(bookId));
            SQLiteDBHelper.ExecuteNonQuery("delete from nativebooklist where bookid=@bookid", new SQLiteParameter[] { new SQLiteParameter("@bookid", Utils.StrToInt(bookId)) });
            UtilsData.removeDataRow(bookId, Global.nativeBookTable);
        }
        //阅读、删除
        private void dgv_book_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Both checks run, but a click lands in only one half, so at most one branch acts.
            if (DataGridViewActionButtonCell.IsModifyButtonClick(sender, e))
            {
                DataGridViewActionButtonCell btnCell = (DataGridViewActionButtonCell)dgv_book.Rows[e.RowIndex].Cells[e.ColumnIndex];
                int bookId = Utils.StrToInt(dgv_book.Rows[e.RowIndex].Cells[6].Value);
                // The hover underline and hand cursor are cleared before switching to the reader.
                btnCell.rePaintLeave(e.RowIndex);
                FormMain formMain = Application.OpenForms.OfType<FormMain>().FirstOrDefault();
                if (formMain != null)
                {
                    formMain.ShowReader(bookId, 0);
                }
            }
            if (DataGridViewActionButtonCell.IsDeleteButtonClick(sender, e))
            {
                if (MessageBox.Show("确定删除该书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // A single delete refreshes the tree and list directly without changing edit
                    // mode.
                    deleteBook(dgv_book.Rows[e.RowIndex].Cells[6].Value);
                    refreshForm();
                }
            }
        }
        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevComponents.AdvTree.AdvTree cata_tree;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.Panel pnl_right;
        private LANRETO.Custom.DataGridViewCustome dgv_book;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX btn_edit;
        private DevComponents.DotNetBar.ButtonX btn_delete;
        private DevComponents.DotNetBar.ButtonX btn_move;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // 窗体释放后不再作为当前书架
            if (disposing && instance == this)
            {
                instance = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tree is docked left at 200 pixels wide, and the right panel fills
        /// the rest with the grid above a 33-pixel button bar.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cata_tree = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.pnl_right = new System.Windows.Forms.Panel();
            this.dgv_book = new LANRETO.Custom.DataGridViewCustome();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.btn_move = new DevComponents.DotNetBar.ButtonX();
            this.btn_delete = new DevComponents.DotNetBar.ButtonX();
            this.btn_edit = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).BeginInit();
            this.pnl_right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_book)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cata_tree
            // 
            this.cata_tree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.cata_tree.BackColor = System.Drawing.SystemColors.Window;
            this.cata_tree.BackgroundStyle.Class = "TreeBorderKey";
            this.cata_tree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cata_tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cata_tree.Location = new System.Drawing.Point(0, 0);
            this.cata_tree.Name = "cata_tree";
            this.cata_tree.NodesConnector = this.nodeConnector1;
            this.cata_tree.NodeStyle = this.elementStyle1;
            this.cata_tree.PathSeparator = ";";
            this.cata_tree.Size = new System.Drawing.Size(200, 631);
            this.cata_tree.Styles.Add(this.elementStyle1);
            this.cata_tree.TabIndex = 0;
            this.cata_tree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.cata_tree_NodeClick);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // pnl_right
            // 
            this.pnl_right.Controls.Add(this.dgv_book);
            this.pnl_right.Controls.Add(this.panelEx1);
            this.pnl_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_right.Location = new System.Drawing.Point(200, 0);
            this.pnl_right.Name = "pnl_right";
            this.pnl_right.Size = new System.Drawing.Size(766, 631);
            this.pnl_right.TabIndex = 1;
            // 
            // dgv_book
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_book.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_book.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_book.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_book.Location = new System.Drawing.Point(0, 0);
            this.dgv_book.Name = "dgv_book";
            this.dgv_book.RowTemplate.Height = 23;
            this.dgv_book.Size = new System.Drawing.Size(766, 598);
            this.dgv_book.TabIndex = 0;
            this.dgv_book.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_book_CellContentClick);
            this.dgv_book.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_book_CellMouseClick);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.panelEx1.Controls.Add(this.btn_move);
            this.panelEx1.Controls.Add(this.btn_delete);
            this.panelEx1.Controls.Add(this.btn_edit);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Location = new System.Drawing.Point(0, 598);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(766, 33);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 1;
            // 
            // btn_move
            // 
            this.btn_move.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_move.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_move.Location = new System.Drawing.Point(173, 6);
            this.btn_move.Name = "btn_move";
            this.btn_move.Size = new System.Drawing.Size(75, 23);
            this.btn_move.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.btn_move.TabIndex = 2;
            this.btn_move.Text = "移动到";
            this.btn_move.Click += new System.EventHandler(this.btn_move_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_delete.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_delete.Location = new System.Drawing.Point(92, 6);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(75, 23);
            this.btn_delete.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.btn_delete.TabIndex = 1;
            this.btn_delete.Text = "删除";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // btn_edit
            // 
            this.btn_edit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_edit.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_edit.Location = new System.Drawing.Point(11, 6);
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.Size = new System.Drawing.Size(75, 23);
            this.btn_edit.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.btn_edit.TabIndex = 0;
            this.btn_edit.Text = "编辑";
            this.btn_edit.Click += new System.EventHandler(this.btn_edit_Click);
            // 
            // FormBookShelf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(966, 631);
            this.ControlBox = false;
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsLayeredWindowForm = false;
            this.Name = "FormBookShelf";
            this.Padding = new System.Windows.Forms.Padding(0, -26, 0, 0);
            this.Text = "";
            this.Controls.Add(this.pnl_right);
            this.Controls.Add(this.cata_tree);
            this.Shown += new System.EventHandler(this.FormBookShelf_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).EndInit();
            this.pnl_right.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_book)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
