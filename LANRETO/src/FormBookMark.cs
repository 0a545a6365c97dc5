/*
 * Loads the user's bookmarks and favourites from SQLite and shows them in two grids, one per tab,
 * and drives downloads of favourite books. Each list is queried on a thread-pool thread through a
 * delegate's BeginInvoke, and the completion callback marshals the DataTable back to the UI thread
 * for binding. Clicks in the grids either open the reader, delete rows, or start, pause and resume
 * downloads through Global.queuePool. The download queue in turn raises mainThread events that
 * repaint the state and button cells of matching rows. The grid columns must be built in the Shown
 * handler before any bind runs, because rows are assembled cell by cell in column order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using LANRETO.Custom;
using LANRETO.Models;
using LANRETO.Properties;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Runtime.Remoting.Messaging;
using System.Data.SQLite;

namespace LANRETO
{
    public partial class FormBookMark : BaseDSkinForm
    {
        #region 字段
        //制作绑定方法的委托
        private delegate bool loadBookMarkListDelegate(out DataTable dt, out string message);

        /// <summary>
        /// Marshals a loaded bookmark table onto the UI thread so that bindBookMarkListData touches
        /// dgv_bookmark only from its owning thread.
        /// </summary>
        private delegate void bindBookMarkListDelegate(DataTable dt);

        /// <summary>
        /// Same out-parameter shape as the bookmark loader, so the completion callback can recover
        /// the table and the error text through EndInvoke.
        /// </summary>
        private delegate bool loadCollectListDelegate(out DataTable dt, out string message);

        private delegate void bindCollectListDelegate(DataTable dt);
        //主窗体
        private FormMain formMain;
        //委托方法所需参数
        string message ;

        /// <summary>
        /// Select-all checkbox placed over the header of dgv_bookmark's checkbox column; it is
        /// created hidden and shown only in edit mode.
        /// </summary>
        protected System.Windows.Forms.CheckBox chk;
        /// <summary>
        /// Select-all checkbox for dgv_collect, with the same placement and visibility rules as
        /// chk.
        /// </summary>
        protected System.Windows.Forms.CheckBox chk2;
        //加载控件
        private emptyLayer emptyLayer = new emptyLayer();
        #endregion
        //构造方法
        public FormBookMark(FormMain paramForm)
        {
            // Kept for opening the reader and for owning the login and upgrade dialogs.
            formMain = paramForm;
            InitializeComponent();
            // Every progress or state change posted by the download queue reaches
            // setDownloadCenterProcess, which may arrive on a worker thread.
            Global.queuePool.mainThread += new ThreadQueuePool.postDelegate (setDownloadCenterProcess);

        }

        /// <summary>
        /// Starts both tabs outside edit mode: the bulk-delete buttons only appear after the Edit
        /// button is pressed.
        /// </summary>
        private void initForm() {
            btn_delete.Visible = false;
            btn_delCollect.Visible = false;
        
        }
        #region 书签列表
        //异步加载书签列表
        private void loadBookMarkListAsync() {
            // The out arguments given to BeginInvoke are not filled here; the real table and
            // message are only obtained in loadBookMarkListComplete via EndInvoke.
            loadBookMarkListDelegate dele = new loadBookMarkListDelegate(loadBookMarkList);
            DataTable dt;         
            dele.BeginInvoke(out dt, out message, new AsyncCallback(loadBookMarkListComplete), "AsycState:OK");   
        }
        //线程处理方法
        private bool loadBookMarkList(out DataTable dt, out string message) {
            try
            {
                // The left join keeps bookmarks whose book is missing from nativebooklist; their
                // name and typeid come back null and catalogid falls back to 0 through ifnull.
                // Ordering by bookId then sid groups each book's bookmarks together in creation
                // order.
                string sql = "select a.*,b.name,b.typeid,ifnull(b.catalogid,0) as catalogid from bookmarklist a left join nativebooklist b on a.bookid=b.bookid order by a.bookId,a.sid asc";
                dt = SQLiteDBHelper.ExecuteDataTable(sql,null);
                message = "success";
                return true;
            }
            catch (Exception ex) {
                // On any database exception the table is null and the exception text is returned
                // in message, so the callback skips binding and the grid keeps its previous rows.
                dt = null;
                message = ex.Message;
                return false;
            
            }
        }
        //回调主线程
        private void loadBookMarkListComplete(IAsyncResult result) {
            // The IAsyncResult handed to the callback is the remoting AsyncResult, whose
            // AsyncDelegate is the same delegate instance that BeginInvoke was called on;
            // EndInvoke must be called on it.
            loadBookMarkListDelegate del = (loadBookMarkListDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            DataTable dt;
            // EndInvoke also writes the shared message field, which both list loaders use as their
            // out target.
            bool flag=del.EndInvoke(out dt, out message, result);
            // A false result binds nothing, so a failed query leaves the grid and the empty layer
            // unchanged.
            if(flag)
            {
                // The callback runs on a thread-pool thread, so InvokeRequired is normally true.
                // Invoke blocks this worker until the bind finishes on the UI thread.
                if (dgv_bookmark.InvokeRequired)
                {
                    bindBookMarkListDelegate del2 = new bindBookMarkListDelegate(bindBookMarkListData);
                    dgv_bookmark.Invoke(del2, new object[] { dt});
                }
                else {
                    bindBookMarkListData(dt);
                }              
            }   
        }
        //绑定数据
        private void bindBookMarkListData(DataTable dt) {
            // Rows are rebuilt from scratch on each load, which also drops any checkbox state from
            // edit mode.
            dgv_bookmark.Rows.Clear();
            // Any data hides the empty layer; an empty result shows it only while the bookmark tab
            // is the selected one.
            if (dt.Rows.Count > 0) {
                setEmptyLayerHide();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    // Cells are added in the exact order of the columns made in initDataGridView:
                    // checkbox, name, chapter, category, action buttons, hidden sid.
                    dgvr.Height = 30;
                    DataGridViewCheckBoxCell check = new DataGridViewCheckBoxCell();
                    // Every checkbox starts as an explicit false, which the (bool) casts in the
                    // click and delete handlers rely on.
                    check.Value = false;
                    check.ReadOnly = false;
                    dgvr.Cells.Add(check);
                    TextAndImageCell tt = new TextAndImageCell();
                    tt.Value=dt.Rows[i]["name"];
                    // The book type icon is chosen from typeid and drawn beside the book name.
                    tt.Image = Utils.getBookType(dt.Rows[i]["typeid"]);
                    dgvr.Cells.Add(tt);
                    DataGridViewTextBoxCell tt2 = new DataGridViewTextBoxCell();
                    tt2.Value = dt.Rows[i]["breifname"];
                    dgvr.Cells.Add(tt2);
                    DataGridViewLabelCell tt31 = new DataGridViewLabelCell();
                    // Category colour and name are both derived from catalogid, which is 0 for
                    // bookmarks without a matching native book.
                    tt31.Color = ServiceDataCore.setSpecialBackColor(dt.Rows[i]["catalogid"]);
                    tt31.Text = ServiceDataCore.getCatalogName(dt.Rows[i]["catalogid"].ToString());
                    dgvr.Cells.Add(tt31);
                    // The modify half of this button cell is labelled as read and opens the
                    // reader; the other half deletes the single bookmark.
                    DataGridViewActionButtonCell tt3 = new DataGridViewActionButtonCell();
                    tt3.textModify = "阅读";
                    tt3.textDelete = "删除";
                    dgvr.Cells.Add(tt3);
                    DataGridViewTextBoxCell tt4 = new DataGridViewTextBoxCell();
                    // The sid in column 5 is the key used by every later lookup and delete on this
                    // grid.
                    tt4.Value = dt.Rows[i]["sid"];
                    dgvr.Cells.Add(tt4);
                    dgv_bookmark.Rows.Add(dgvr);
                }
            }
            else
            {
                // Checking the selected tab avoids placing the empty layer over the favourites
                // panel when the bookmark list finishes loading in the background.
                if (tabItem1.IsSelected)
                {
                    setEmptyLayerShow();
                }
            }
        }
        //初始化表格
        private void initDataGridView() {
            // Must run once per grid, since each call appends another full set of columns.
            DataGridViewCheckBoxColumn col1 = new DataGridViewCheckBoxColumn();
            col1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col1.Width = 24;
            col1.ThreeState = false;
            col1.ReadOnly = false;
            // The checkbox column stays hidden until edit mode; btn_edit_Click toggles it by index
            // 0.
            col1.Visible = false;
            dgv_bookmark.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "书名";
            dgv_bookmark.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "章节名";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Fixed-width columns are exempt from the grid's Fill mode, so the book name column
            // takes all remaining width.
            col3.Width = 300;
            col3.MinimumWidth = 300;
            dgv_bookmark.Columns.Add(col3);
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "分类";
            col4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col4.Width = 150;
            col4.MinimumWidth = 150;
            dgv_bookmark.Columns.Add(col4);
            DataGridViewActionButtonColumn col5 = new DataGridViewActionButtonColumn();
            col5.HeaderText = "操作";
            col5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col5.Width = 150;
            col5.MinimumWidth = 150;
            dgv_bookmark.Columns.Add(col5);
            // Hidden sid column at index 5, read by the delete and reader handlers.
            DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
            col6.HeaderText = "ID";
            col6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col6.Width = 140;
            col6.MinimumWidth = 140;
            col6.Visible=false;
            dgv_bookmark.Columns.Add(col6);



            // Column -1 row index means the header row, so the select-all box is positioned 4 px
            // right and 9 px down from the header cell of column 0.
            System.Drawing.Rectangle rect = dgv_bookmark.GetCellDisplayRectangle(0, -1, true);
            chk = new System.Windows.Forms.CheckBox();
            chk.Left = rect.Left + 4;
            chk.Top = rect.Top + 9;
            chk.Width = 14;
            chk.Height = 14;
            chk.Visible = false;
            // Clicking it copies its checked state into every row's checkbox cell.
            chk.Click += new EventHandler(this.checkBox_Click);
            dgv_bookmark.Controls.Add(chk);

        }
        #endregion
        #region 收藏列表
        //异步加载收藏列表
        private void loadCollectDataAsync()
        {
            // The favourites counterpart of loadBookMarkListAsync, with the same out-parameter and
            // callback flow.
            loadCollectListDelegate dele = new loadCollectListDelegate(loadCollectData);
            DataTable dt;
            dele.BeginInvoke(out dt, out message, new AsyncCallback(loadCollectDataComplete), "AsycState:OK");
        }
        //线程处理方法
        private bool loadCollectData(out DataTable dt, out string message)
        {
            try
            {
                // Newest favourites come first because rows are ordered by sid descending.
                string sql = "select * from collectlist order by sid desc";
                dt = SQLiteDBHelper.ExecuteDataTable(sql, null);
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
        private void loadCollectDataComplete(IAsyncResult result)
        {
            // Recovers the delegate so EndInvoke can return the table and the success flag.
            loadCollectListDelegate del = (loadCollectListDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            DataTable dt;
            bool flag = del.EndInvoke(out dt, out message, result);
            if (flag)
            {
                // As with bookmarks, binding is marshalled to the UI thread that owns dgv_collect.
                if (dgv_collect.InvokeRequired)
                {
                    bindCollectListDelegate del2 = new bindCollectListDelegate(bindCollectListData);
                    dgv_collect.Invoke(del2, new object[] { dt });
                }
                else
                {
                    bindCollectListData(dt);
                }
            }
        }
        //绑定数据
        private void bindCollectListData(DataTable dt)
        {
            // Clearing first means setDownloadCell only ever finds rows from this load.
            dgv_collect.Rows.Clear();
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    dgvr.Height = 30;
                    DataGridViewCheckBoxCell check = new DataGridViewCheckBoxCell();
                    check.Value = false;
                    check.ReadOnly = false;
                    dgvr.Cells.Add(check);
                    TextAndImageCell tt = new TextAndImageCell();
                    tt.Value = dt.Rows[i]["name"];
                    tt.Image = Utils.getBookType(dt.Rows[i]["typeid"]);
                    dgvr.Cells.Add(tt);
                    // Column order for favourites is checkbox, name, category, version, size,
                    // state, action buttons, hidden sid, hidden bookid.
                    DataGridViewLabelCell tt4 = new DataGridViewLabelCell();
                    tt4.Color = ServiceDataCore.setSpecialBackColor(dt.Rows[i]["catalogid"]);
                    tt4.Text = ServiceDataCore.getCatalogName(dt.Rows[i]["catalogid"].ToString());
                    dgvr.Cells.Add(tt4);
                    DataGridViewTextBoxCell tt5 = new DataGridViewTextBoxCell();
                    tt5.Value = dt.Rows[i]["version"];
                    dgvr.Cells.Add(tt5);
                    DataGridViewTextBoxCell tt6 = new DataGridViewTextBoxCell();
                    tt6.Value = dt.Rows[i]["size"];
                    dgvr.Cells.Add(tt6);
                    // This cell is the state column at index 5; it is added empty and filled by
                    // setDownloadCell once the row is in the grid.
                    DataGridViewTextBoxCell tt2 = new DataGridViewTextBoxCell();
                    DataGridViewActionButtonCell tt3 = new DataGridViewActionButtonCell();
                    // The modify label is replaced by setDownloadCell with text derived from the
                    // book's download state.
                    tt3.textModify = "阅读";
                    tt3.textDelete = "删除";
                    dgvr.Cells.Add(tt2);
                    dgvr.Cells.Add(tt3);
                    // Converted to int so the book can be matched in Global.downloadTable.
                    int bookId = Utils.StrToInt(dt.Rows[i]["bookid"]);
                    // -1 stands for a book that has no download row, and an empty percentage goes
                    // with it.
                    int bookState = -1;
                    string bookPercent = string.Empty;
                    DataGridViewTextBoxCell tt8 = new DataGridViewTextBoxCell();
                    // Column 7 holds the sid used to delete from collectlist, column 8 the bookid
                    // used to match download rows.
                    tt8.Value = dt.Rows[i]["sid"];
                    dgvr.Cells.Add(tt8);
                    DataGridViewTextBoxCell tt9 = new DataGridViewTextBoxCell();
                    tt9.Value = dt.Rows[i]["bookid"];
                    dgvr.Cells.Add(tt9);
                    // The row must already be in the grid here, because setDownloadCell finds its
                    // target by scanning the bookid column.
                    dgv_collect.Rows.Add(dgvr);
                    //let download bitimap be visible;
                    DataRow dr=UtilsData.findDataRow(bookId, Global.downloadTable);
                    // When a download record exists, its state and percentage override the
                    // defaults. For example, a download row with state 3 makes setDownloadCell
                    // receive 3 instead of -1.
                    if (dr != null)
                    {
                        bookState = Utils.StrToInt(dr["state"]);
                        bookPercent = dr["percentage"].ToString();
                    }
                    setDownloadCell(dt.Rows[i]["bookid"], bookState, bookPercent);
                }
                // Hidden only after all rows are bound, since the empty layer may still be over
                // the favourites panel from an earlier empty load.
                setEmptyLayerHide();
            }
            else
            {
                // Shown only when the favourites tab is the visible one, for the same reason as
                // the bookmark list.
                if (tabItem2.IsSelected)
                {
                    setEmptyLayerShow();
                }
            }
        }
        //初始化表格
        private void initDataGridViewCollect()
        {
            // Must run once per grid, since the column indexes 0 to 8 used throughout the form
            // depend on this exact set.
            DataGridViewCheckBoxColumn col1 = new DataGridViewCheckBoxColumn();
            col1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col1.Width = 24;
            col1.ThreeState = false;
            col1.ReadOnly = false;
            col1.Visible = false;
            dgv_collect.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "书名";
            dgv_collect.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "分类";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col3.Width = 150;
            col3.MinimumWidth = 150;
            dgv_collect.Columns.Add(col3);
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "版本";
            col4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col4.Width = 120;
            col4.MinimumWidth = 120;
            dgv_collect.Columns.Add(col4);
            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = "大小";
            col5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col5.Width = 70;
            col5.MinimumWidth = 70;
            dgv_collect.Columns.Add(col5);
            // State text and colour for each book are written into this column by setDownloadCell.
            DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
            col6.HeaderText = "状态";
            col6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col6.Width = 140;
            col6.MinimumWidth = 140;
            dgv_collect.Columns.Add(col6);
            DataGridViewActionButtonColumn col7 = new DataGridViewActionButtonColumn();
            col7.HeaderText = "操作";
            col7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col7.Width = 140;
            col7.MinimumWidth = 140;
            dgv_collect.Columns.Add(col7);
            DataGridViewTextBoxColumn col8 = new DataGridViewTextBoxColumn();
            col8.HeaderText = "ID";
            col8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col8.Width = 140;
            col8.MinimumWidth = 140;
            col8.Visible = false;
            dgv_collect.Columns.Add(col8);

            // Hidden bookid column at index 8, the key that matches queue events and download rows
            // to grid rows.
            DataGridViewTextBoxColumn col9 = new DataGridViewTextBoxColumn();
            col9.HeaderText = "bookId";
            col9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col9.Width = 140;
            col9.MinimumWidth = 140;
            col9.Visible = false;
            dgv_collect.Columns.Add(col9);


            // Placed over the header of column 0 with the same offsets as the bookmark select-all
            // box.
            System.Drawing.Rectangle rect = dgv_collect.GetCellDisplayRectangle(0, -1, true);
            chk2 = new System.Windows.Forms.CheckBox();
            chk2.Left = rect.Left + 4;
            chk2.Top = rect.Top + 9;
            chk2.Width = 14;
            chk2.Height = 14;
            chk2.Visible = false;
            chk2.Click += new EventHandler(this.checkBox2_Click);
            dgv_collect.Controls.Add(chk2);

        }
        #endregion
        //更改表格中下载指示器状态
        private void setDownloadCell(object bookid,  object state,object percent) {
            // Linear search by bookid in column 8, comparing both sides as ints so that string and
            // numeric ids match. The first matching row wins.
            int rowIndex=-1;
            for(int i=0;i<dgv_collect.Rows.Count;i++)
            {
              if(Utils.StrToInt(bookid)==Utils.StrToInt(dgv_collect.Rows[i].Cells[8].Value))
              {
                 rowIndex=i;
                 break;
              }
            }
            // Events for books that are not in the favourites grid are ignored.
            if(rowIndex == -1)
            {
                return;            
            }

            // Indexes 6 and 5 are the action button and state columns built in
            // initDataGridViewCollect.
            DataGridViewActionButtonCell btnCell = (DataGridViewActionButtonCell)dgv_collect.Rows[rowIndex].Cells[6];
            DataGridViewTextBoxCell stateCell = (DataGridViewTextBoxCell)dgv_collect.Rows[rowIndex].Cells[5];

            // UtilsGrid.GetStateInfo maps the book and its state to button text, state text and
            // state colour, all applied below.
            StateInfo stateInfo = UtilsGrid.GetStateInfo(bookid, state);
            btnCell.textModify = stateInfo.ButtonText;
            stateCell.Style.ForeColor = stateInfo.StateColor;
            // Re-enables the button that clickDownloadBtn disables while it shows the waiting
            // text.
            btnCell.enabledModify = true;
            stateCell.Value=stateInfo.StateText;
            
            // The custom button cell paints its own text, so it is invalidated to show the new
            // label at once.
            dgv_collect.InvalidateCell(btnCell);
        }

        //书签表格全选
        private void checkBox_Click(object sender, EventArgs e) {
            // Setting the cell values directly does not raise CellContentClick, so no per-row
            // toggling happens.
            CheckBox cb = (CheckBox)sender;
            for (int i = 0; i < dgv_bookmark.Rows.Count; i++)
            {
                (dgv_bookmark.Rows[i].Cells[0] as DataGridViewCheckBoxCell).Value = cb.Checked;
            }
        }
        //收藏表格全选
        private void checkBox2_Click(object sender, EventArgs e)
        {
            // Works the same way for dgv_collect, driven by chk2.
            CheckBox cb = (CheckBox)sender;
            for (int i = 0; i < dgv_collect.Rows.Count; i++)
            {
                (dgv_collect.Rows[i].Cells[0] as DataGridViewCheckBoxCell).Value = cb.Checked;
            }
        }
        //窗体首次弹出后
        private void FormBookMark_Shown(object sender, EventArgs e)
        {
            // Columns are created before each load starts. A load's binding waits on Invoke until
            // this handler returns to the message loop, so it never sees a grid without columns.
            initForm();
            initDataGridView();
            // Both lists start loading together; each fills its own grid whenever its query
            // finishes.
            loadBookMarkListAsync();
            initDataGridViewCollect();
            loadCollectDataAsync();
        }
        //书签编辑、取消按钮(本质为是否显示checkbox)
        private void btn_edit_Click(object sender, EventArgs e)
        {
            // The button label is the only record of edit mode: the edit text enters it, and any
            // other text, set here as the cancel text, leaves it.
            if (btn_edit.Text == "编辑")
            {
                dgv_bookmark.Columns[0].Visible = true;
                chk.Visible = true;
                btn_delete.Visible = true;
                btn_edit.Text = "取消";
            }
            else
            {
                dgv_bookmark.Columns[0].Visible = false;
                chk.Visible = false;
                btn_delete.Visible = false;
                btn_edit.Text = "编辑";
            }
        }
        private void dgv_bookmark_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The grids use EditProgrammatically, so a click does not change a checkbox by itself;
            // the value is flipped here by hand.
            if (e.ColumnIndex == 0)
            {
                // The cast relies on every checkbox cell having been given a bool value when it
                // was bound.
                if ((bool)(dgv_bookmark.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value)
                {
                    (dgv_bookmark.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value = false;
                }
                else {
                    (dgv_bookmark.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value = true;
                } 
            }
        }
        //书签表格批量删除
        private void btn_delete_Click(object sender, EventArgs e)
        {
            // Collects the sid from column 5 of every checked row.
            List<string> sidList = new List<string>();
            for (int i = 0; i < dgv_bookmark.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell cell = dgv_bookmark.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                if ((bool)cell.Value)
                {
                    sidList.Add(dgv_bookmark.Rows[i].Cells[5].Value.ToString());
                }

            }
            // With nothing checked the user is told and no confirmation is asked.
            if (sidList.Count == 0)
            {
                MessageBox.Show("当前未选择数据,请选择数据后重试");
                return;
            }
            else
            {
                // Each selected bookmark is deleted with its own parameterised statement, one row
                // at a time.
                if (MessageBox.Show("确定删除所选书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    for (int i = 0; i < sidList.Count; i++)
                    {
                        string sql = "delete from bookmarklist where sid =@sid";
                        SQLiteDBHelper.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@sid", sidList[i]) });
                    }
                    
                    // The reload is asynchronous, so the grid refreshes later; edit mode is left
                    // at once.
                    loadBookMarkListAsync();
                    dgv_bookmark.Columns[0].Visible = false;
                    chk.Visible = false;
                    btn_delete.Visible = false;
                    btn_edit.Text = "编辑";
                }

            
            }
            


        }
        //书签表格点击记录
        private void dgv_bookmark_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Read button: the book and chapter are re-read from the database by sid rather than
            // taken from the grid.
            if (DataGridViewActionButtonCell.IsModifyButtonClick(sender, e))
            {
              DataGridViewActionButtonCell btnCell=(DataGridViewActionButtonCell)dgv_bookmark.Rows[e.RowIndex].Cells[e.ColumnIndex];
              // The sid comes from the hidden column 5 of the clicked row.
              int sid=Utils.StrToInt(dgv_bookmark.Rows[e.RowIndex].Cells[5].Value);
              string sql = "select bookid,breifid from bookmarklist where sid="+sid;
              int bookId = 0;
              int bookBreifId = 0;
              DataTable dt = SQLiteDBHelper.ExecuteDataTable(sql,null);
              // If the bookmark row is gone, both ids stay 0 and the reader is still opened with
              // them.
              if (dt != null&&dt.Rows.Count>0)
              {
                  bookId = Utils.StrToInt(dt.Rows[0][0]);
                  bookBreifId = Utils.StrToInt(dt.Rows[0][1]);
              }
              // Resets the button cell's hover painting for this row before the reader takes
              // focus.
              btnCell.rePaintLeave(e.RowIndex);
              formMain.ShowReader(bookId, bookBreifId);//书籍打开方式 书签
            }
            // Single-row delete, used without entering edit mode.
            if (DataGridViewActionButtonCell.IsDeleteButtonClick(sender, e))
            {
                if (MessageBox.Show("确定删除该书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    int sid = Utils.StrToInt(dgv_bookmark.Rows[e.RowIndex].Cells[5].Value);
                    string sql = "delete from bookmarklist where sid=" + sid;
                    int result=SQLiteDBHelper.ExecuteNonQuery(sql, null);
                    // ExecuteNonQuery returns the number of affected rows, so 0 means no bookmark
                    // had that sid and an error message is shown.
                    if (result > 0)
                    {
                        loadBookMarkListAsync();
                        dgv_bookmark.Columns[0].Visible = false;
                        chk.Visible = false;
                        btn_delete.Visible = false;
                        btn_edit.Text = "编辑";
                    }
                    else {
                        MessageBox.Show("删除失败,请重试或联系客服");
                    
                    }
                }

            }
        

        }
        //下载列表编辑按钮
        private void btn_collect_Click(object sender, EventArgs e)
        {
            // Toggles favourites edit mode the same way btn_edit_Click does for bookmarks.
            if (btn_collect.Text == "编辑")
            {
                dgv_collect.Columns[0].Visible = true;
                chk2.Visible = true;
                btn_delCollect.Visible = true;
                btn_collect.Text = "取消";
            }
            else
            {
                dgv_collect.Columns[0].Visible = false;
                chk2.Visible = false;
                btn_delCollect.Visible = false;
                btn_collect.Text = "编辑";
            }
        }
        //下载表格记录
        private void dgv_collect_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Manual checkbox toggle for the favourites grid, needed because edits are
            // programmatic only.
            if (e.ColumnIndex == 0)
            {
                if ((bool)(dgv_collect.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value)
                {
                    (dgv_collect.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value = false;
                }
                else
                {
                    (dgv_collect.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value = true;
                }
            }
        }
        //下载表格点击触发
        private void dgv_collect_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The download button logic runs on a thread-pool thread; clickDownloadBtnComplete
            // only ends the call.
            if (DataGridViewActionButtonCell.IsModifyButtonClick(sender, e))
            {
                clickDownloadBtnDelegate del = new clickDownloadBtnDelegate(clickDownloadBtn);      
                del.BeginInvoke(e.RowIndex,e.ColumnIndex, new AsyncCallback(clickDownloadBtnComplete), "AsycState:OK");
            }
            // Deleting a favourite removes it from collectlist and from the in-memory
            // Global.collectTable.
            if (DataGridViewActionButtonCell.IsDeleteButtonClick(sender, e))
            {
                if (MessageBox.Show("确定删除该书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Column 7 is the favourites sid, column 8 the bookid.
                    int sid = Utils.StrToInt(dgv_collect.Rows[e.RowIndex].Cells[7].Value);
                    string sql = "delete from collectlist where sid=" + sid;
                    int result = SQLiteDBHelper.ExecuteNonQuery(sql, null);
                    if (result > 0)
                    {
                        // Global.collectTable is kept in step with the database because
                        // clickDownloadBtn reads favourite details from it, not from the database.
                        UtilsData.removeDataRow(dgv_collect.Rows[e.RowIndex].Cells[8].Value, Global.collectTable);
                        loadCollectDataAsync();
                        dgv_collect.Columns[0].Visible = false;
                        chk2.Visible = false;
                        btn_delCollect.Visible = false;
                        btn_collect.Text = "编辑";
                    }
                    else
                    {
                        MessageBox.Show("删除失败,请重试或联系客服");

                    }
                }
            }
        }
        //下载表格点击执行方法
        public delegate void clickDownloadBtnDelegate(int rowIndex, int columnIndex);
        /// <summary>
        /// Decides what the download button does from the book's current state. It runs off the UI
        /// thread, which is why the dialogs and the reader are opened through Invoke.
        /// </summary>
        private void clickDownloadBtn(int rowIndex, int columnIndex) {
            DataGridViewActionButtonCell btnCell = (DataGridViewActionButtonCell)dgv_collect.Rows[rowIndex].Cells[columnIndex];
            // A disabled button means an earlier click is still waiting, so repeated clicks do
            // nothing.
            if (btnCell.enabledModify)
                {
                    int bookState = -1;

                    int bookId = Utils.StrToInt(dgv_collect.Rows[rowIndex].Cells[8].Value);
                    DataRow nativeRow = UtilsData.findDataRow(bookId, Global.nativeBookTable);
                    DataRow downloadRow = UtilsData.findDataRow(bookId, Global.downloadTable);
                    // A book present in the native table and found by Utils.ExistBook counts as
                    // readable, state 5.
                    if (nativeRow!=null&&Utils.ExistBook(bookId))
                    {
                        bookState = 5;
                    }
                    // A download record overrides that guess. For example, a book that exists
                    // locally but has a download row with state 2 ends up in the pause branch, not
                    // in the reader.
                    if (downloadRow != null)
                    {
                        bookState = Utils.StrToInt(downloadRow["state"]);
                    }
                    // No download record and not readable: start a new download, but only after
                    // checkMember returns 0.
                    if (bookState == -1)
                    {
                        int resultTotal = checkMember();
                        if (resultTotal == 0)
                        {
                            btnCell.enabledModify = false;
                            btnCell.textModify = "等待";
                            dgv_collect.InvalidateCell(btnCell);
                            // Book details for the download come from Global.collectTable; the
                            // book must still be in it when this runs.
                            DataRow collectRow = UtilsData.findDataRow(bookId, Global.collectTable);
                            DownLoadModel model = new DownLoadModel();
                            model.bookId = Utils.StrToInt(collectRow["bookid"]);
                            model.catalogid = Utils.StrToInt(collectRow["catalogid"]);
                            model.name = collectRow["name"].ToString();
                            model.version = collectRow["version"].ToString();
                            model.size = collectRow["size"].ToString();
                            model.typeId = Utils.StrToInt(collectRow["typeId"]);
                            //插入下载列表
                            string sql = "insert into downloadlist (imgsrc,catalogid,version,downloaddate,updatedate,state,last_breifId,last_imgId,percentage,name,bookid,typeid,ccatalogid,size,createdate) values (@imgsrc,@catalogid,@version,@downloaddate,@updatedate,@state,@last_breifId,@last_imgId,@percentage,@name,@bookid,@typeid,@ccatalogid,@size,@createdate)";
                            // The new download row starts in state 0 with ccatalogid 1; the
                            // download and last-position fields start as nulls.
                            SQLiteParameter[] param = new SQLiteParameter[]{new SQLiteParameter("@imgsrc", ""),
                                new SQLiteParameter("@catalogid", model.catalogid),
                                new SQLiteParameter("@version", model.version),
                                new SQLiteParameter("@downloaddate", DBNull.Value),
                               new SQLiteParameter("@updatedate", DateTime.Now),
                                new SQLiteParameter("@state", "0"),
                                new SQLiteParameter("@last_breifId", DBNull.Value),
                                new SQLiteParameter("@last_imgId", DBNull.Value),
                                new SQLiteParameter("@percentage",DbType.AnsiString ),
                                new SQLiteParameter("@name", model.name),
                                new SQLiteParameter("@bookid", model.bookId),
                                new SQLiteParameter("@typeid", model.typeId),
                                new SQLiteParameter("@ccatalogid", 1),
                                new SQLiteParameter("@size", model.size),
                                new SQLiteParameter("@createdate", DateTime.Now)
                            };
                            SQLiteDBHelper.ExecuteNonQuery(sql, param);
                            // The inserted row is read back and copied into Global.downloadTable
                            // under a lock, because the queue threads share that table. Rows[0]
                            // exists because the insert just ran.
                            lock (Global.downloadTable) Global.downloadTable.Rows.Add(SQLiteDBHelper.ExecuteDataTable("select * from downloadlist where bookid=" + bookId, null).Rows[0].ItemArray);
                            //触发下载功能
                            Global.queuePool.AddThreadQueue(bookId);
                            // The book is queued first and then checkThreadState is called so the
                            // queue can start work for it.
                            Global.queuePool.checkThreadState(bookId);
                        }
                        else
                        {
                            // When checkMember does not allow the download, the button is restored
                            // to its download label.
                            btnCell.enabledModify = true;
                            btnCell.textModify = "下载";
                            dgv_collect.InvalidateCell(btnCell);
                            // Login and upgrade dialogs are modal and are opened on formMain's
                            // thread.
                            if (formMain.InvokeRequired)
                            {
                                LoginOrUpdateDelegate logdele = new LoginOrUpdateDelegate(LoginOrUpdate);
                                formMain.Invoke(logdele, resultTotal);
                            }
                            else
                            {
                                LoginOrUpdate(resultTotal);
                            }

                        }


                    }
                    else if (bookState == 3)
                    {
                        // State 3 resumes a paused download, again only after checkMember allows
                        // it.
                        int resultTotal = checkMember();
                        if (resultTotal == 0)
                        {
                            //点击暂停书籍
                            btnCell.enabledModify = false;
                            btnCell.textModify = "等待";
                            dgv_collect.InvalidateCell(btnCell);
                            // The database row and the in-memory table are both set to state 1
                            // before the book is queued again.
                            string sql = "update downloadlist set state=1 where bookid=" + bookId;
                            SQLiteDBHelper.ExecuteNonQuery(sql, null);
                            UtilsData.setDownloadStateById(bookId, 1);
                            Global.queuePool.AddThreadQueue(bookId);
                            Global.queuePool.checkThreadState(bookId);
                        }
                        else {
                            btnCell.enabledModify = true;
                            btnCell.textModify = "继续";
                            dgv_collect.InvalidateCell(btnCell);
                            if (formMain.InvokeRequired)
                            {
                                LoginOrUpdateDelegate logdele = new LoginOrUpdateDelegate(LoginOrUpdate);
                                formMain.Invoke(logdele, resultTotal);
                            }
                            else
                            {
                                LoginOrUpdate(resultTotal);
                            }
                        
                        }
                    }
                    else if (bookState < 3 && bookState > -1)
                    {
                        // States 0 to 2 pause: the state becomes 3 in the database and in memory,
                        // and the book's thread is stopped.
                        string sql = "update downloadlist set state=3 where bookid=" + bookId;
                        SQLiteDBHelper.ExecuteNonQuery(sql, null);
                        UtilsData.setDownloadStateById(bookId, 3);
                        Global.queuePool.StopThread(bookId);
                    }
                    else if (bookState == 5)
                    {
                        // Refreshes the row as readable before the reader opens.
                        setDownloadCell(bookId, 5,null);
                        // Runs readBook on the form's UI thread, since this method runs on a
                        // worker.
                        if (this.InvokeRequired)
                        {
                            readBookDelegate readBookDel = new readBookDelegate(readBook);
                            this.Invoke(readBookDel,bookId);
                        }
                        else
                        {
                            readBook(bookId);
                        }
                        //阅读书籍
                    }
                    else
                    {
                        // Any other state, such as 4 or above 5, restarts the download from state
                        // 0 after checkMember allows it.
                        int resultTotal = checkMember();
                        if (resultTotal == 0)
                        {
                            //已完成、失败从暂停状态开始,继续播放书籍
                            btnCell.enabledModify = false;
                            btnCell.textModify = "等待";
                            dgv_collect.InvalidateCell(btnCell);
                            string sql = "update downloadlist set state=0 where bookid=" + Utils.StrToInt(bookId);
                            SQLiteDBHelper.ExecuteNonQuery(sql, null);
                            UtilsData.setDownloadStateById(bookId, 0);
                            // The label is set to the pause text without a fresh invalidate; the
                            // next repaint or queue event shows it.
                            btnCell.textModify = "暂停";
                            Global.queuePool.AddThreadQueue(bookId.ToString());
                        }
                        else
                        {
                            // When checkMember refuses, the button offers a retry and stays
                            // enabled.
                            btnCell.enabledModify = true;
                            btnCell.textModify = "重试";
                            dgv_collect.InvalidateCell(btnCell);
                            if (formMain.InvokeRequired)
                            {
                                LoginOrUpdateDelegate logdele = new LoginOrUpdateDelegate(LoginOrUpdate);
                                formMain.Invoke(logdele, resultTotal);
                            }
                            else
                            {
                                LoginOrUpdate(resultTotal);
                            }
                        
                        }
                    }
                }
        }
        /// <summary>
        /// Ends the background call so it completes.
        /// </summary>
        private void clickDownloadBtnComplete(IAsyncResult result)
        {
            clickDownloadBtnDelegate del = (clickDownloadBtnDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            del.EndInvoke(result);

        }
        public delegate void readBookDelegate(int bookId);
        /// <summary>
        /// Opens the reader at chapter id 0, unlike the bookmark path, which passes a chapter id.
        /// </summary>
        private void readBook(int bookId)
        {
            formMain.ShowReader(bookId,0);
        }

        //下载线程状态改变 刷新界面
        public delegate void setDownloadCenterProcessDelegate(object bookid,  object text,  object state);
        /// <summary>
        /// Queue event handler: text carries the progress text and state the download state, in the
        /// order the queue raises them.
        /// </summary>
        public void setDownloadCenterProcess(object bookid, object text, object state) {
            if (dgv_collect.InvokeRequired)
            {
                setDownloadCenterProcessDelegate setDownloadCenterProcessDel = new setDownloadCenterProcessDelegate(setDownloadCenterProcessMethod);

                // BeginInvoke posts the update and returns, so a download worker is not blocked
                // waiting for the UI thread.
                this.BeginInvoke(setDownloadCenterProcessDel , bookid, text, state);
            }
            else {
                setDownloadCenterProcessMethod(bookid, text, state);

            }
        }
        //触发委托方法
        private void setDownloadCenterProcessMethod(object bookid, object text, object state)
        {
            // setDownloadCell receives the arguments as bookid, state and progress text.
            setDownloadCell(bookid, state, text);
        }
        //收藏表格删除
        private void btn_delCollect_Click(object sender, EventArgs e)
        {
            // Collects sids from column 7 of checked rows, and their bookids from column 8.
            List<string> sidList = new List<string>();
            // Parallel lists: index i of bookIdList belongs to the same row as index i of sidList.
            List<string> bookIdList = new List<string>();
            for (int i = 0; i < dgv_collect.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell cell = dgv_collect.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                // The cast relies on every checkbox cell holding a bool from binding.
                if ((bool)cell.Value)
                {
                    sidList.Add(dgv_collect.Rows[i].Cells[7].Value.ToString());
                    bookIdList.Add(dgv_collect.Rows[i].Cells[8].Value.ToString());
                }

            }
            if (sidList.Count == 0)
            {
                MessageBox.Show("当前未选择数据,请选择数据后重试");
                return;
            }
            else
            {
                if (MessageBox.Show("确定删除所选书籍吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    for (int i = 0; i < sidList.Count; i++)
                    {

                        string sql = "delete from collectlist where sid=@sid";
                        SQLiteDBHelper.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@sid", sidList[i]) });
                        // Each favourite is removed from Global.collectTable by its bookid to
                        // match the database delete.
                        UtilsData.removeDataRow(bookIdList[i], Global.collectTable);

                    }
                    // Reloads asynchronously and leaves edit mode at once.
                    loadCollectDataAsync();
                    dgv_collect.Columns[0].Visible = false;
                    chk2.Visible = false;
                    btn_delCollect.Visible = false;
                    btn_collect.Text = "编辑";
                }


            }
            


        }
        //窗体重载
        public void Reload() {
            // Rebuilds edit-mode visibility and reloads both lists. It does not rebuild columns,
            // because the initDataGridView methods must only run once.
            initForm();
            loadBookMarkListAsync();
            loadCollectDataAsync();
        
        }
        //检测用户会员状态
        private int checkMember() {
            // Returns 0 when downloading may proceed. Without a saved password it returns 1 if the
            // user chooses to log in and 3 if not.
            if (string.IsNullOrEmpty(Global.configModel.logpwd))
            {
                if (MessageBox.Show("是否前去登录", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return 1;
                }
                return 3;
            }
            // A typeid below 3 returns 2 if the user accepts the upgrade prompt, otherwise 0, so
            // declining still allows the download.
            if (Global.configModel.typeid < 3)
            {
                if (MessageBox.Show("您是" + (Global.configModel.typeid == 0 ? "普通会员" : "白金会员(手机版)") + ",请升级为钻石会员,无任何下载限制,通过手机和官网均可购买!", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return 2;
                }
                return 0;
            }
            else
            {
                // typeid 3 or above passes without any prompt.
                return 0;
            }
        }
        //弹出框（登录和升级）
        private delegate void LoginOrUpdateDelegate(int state);
        /// <summary>
        /// Maps checkMember's result to a dialog: 1 opens login, 2 opens upgrade, and any other
        /// value does nothing.
        /// </summary>
        private void LoginOrUpdate(int state) {
            if (state == 1)
            {
                FrmLogin login = new FrmLogin(3, formMain);
                login.ShowDialog();
            }
            else if (state == 2)
            {
                FormUpgrade addFrm = new FormUpgrade(formMain, 3);
                addFrm.ShowDialog();
            }
        }
        //显示加载框
        private void setEmptyLayerShow() {
            // The single emptyLayer instance moves into whichever tab panel is selected, since
            // adding it to a panel's Controls takes it out of its previous parent.
            if (tabItem1.IsSelected)
            {
                tabControlPanel1.Controls.Add(emptyLayer);
                emptyLayer.BringToFront();
                // Hidden before it is resized and given its message, then shown by ShowLayer.
                emptyLayer.Visible = false;
                emptyLayer.Message = "暂无书签";
                emptyLayer.resetPosition(0, 0, tabControlPanel1.Width, tabControlPanel1.Height);
                emptyLayer.SourceType = 2;
                emptyLayer.frmSource = this;
                emptyLayer.ShowLayer();
            }
            // Favourites counterpart, sized to tabControlPanel2.
            if (tabItem2.IsSelected)
            {
                tabControlPanel2.Controls.Add(emptyLayer);
                emptyLayer.BringToFront();
                emptyLayer.Visible = false;
                emptyLayer.Message = "暂无收藏";
                emptyLayer.resetPosition(0, 0, tabControlPanel2.Width, tabControlPanel2.Height);
                emptyLayer.SourceType = 2;
                emptyLayer.frmSource = this;
                emptyLayer.ShowLayer();
            }
        }
        //关闭加载框
        private void setEmptyLayerHide() {
            // Hides the layer wherever it is currently parented, whichever tab it was shown on.
            if (emptyLayer != null)
            {
                emptyLayer.Visible = false;
            }
        }
        //切换至收藏选项卡
        private void tabItem2_Click(object sender, EventArgs e)
        {
            // Every click on the favourites tab reloads the list, which also shows or hides the
            // empty layer for that tab.
            loadCollectDataAsync();
        }
        //切换至书签选项卡
        private void tabItem1_Click(object sender, EventArgs e)
        {
            // Every click on the bookmark tab reloads its list in the same way.
            loadBookMarkListAsync();

           
        }

    }
}
