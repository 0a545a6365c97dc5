/*
 * Shows the shared download table as a grid of book name, size, state and a hidden book id, and
 * keeps the state column current from progress callbacks raised on the download thread. The
 * constructor builds the columns and subscribes setDownloadCenterProcess to
 * Global.queuePool.mainThread, and closing the form unsubscribes it. Each callback is moved to the
 * UI thread, where a book already in the grid has its state cell repainted and any other case
 * rebuilds the grid through loadData. loadData reads Global.downloadTable under a lock on the
 * table and shows an empty-data layer when the table is null or has no rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LANRETO.Custom;
using utility;

namespace LANRETO
{
    /// <summary>
    /// 下载中心: 显示下载列表及其状态和进度
    /// </summary>
    public partial class FormDownloadCenter : BaseDSkinForm
    {
        //下载线程状态改变委托
        public delegate void setDownloadCenterProcessDelegate(object bookid, object text, object state);

        //空数据提示层
        private emptyLayer emptyLayer = new emptyLayer();

        public FormDownloadCenter()
        {
            InitializeComponent();
            // Columns must exist before loadData runs, because its rows carry exactly four cells
            // in this order and the state and id cells are reached by index 2 and 3.
            initDataGridView();
            // 下载线程在自己的线程中回调进度
            Global.queuePool.mainThread += new ThreadQueuePool.postDelegate(setDownloadCenterProcess);
        }

        //初始化表格 0 书名, 1 大小, 2 状态, 3 bookid
        private void initDataGridView()
        {
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.HeaderText = "书名";
            dgv_download.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "大小";
            col2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col2.Width = 120;
            col2.MinimumWidth = 120;
            dgv_download.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "状态";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col3.Width = 160;
            col3.MinimumWidth = 160;
            dgv_download.Columns.Add(col3);
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "bookId";
            col4.Visible = false;
            // The hidden column keeps each row's book id so a callback can find the row to update.
            dgv_download.Columns.Add(col4);
        }

        /// <summary>
        /// 按Global.downloadTable填充表格
        /// </summary>
        public void loadData()
        {
            // The grid is rebuilt from scratch on every call, so books removed from the table
            // disappear as well as new ones appearing.
            dgv_download.Rows.Clear();
            DataTable dt = Global.downloadTable;
            if (dt == null || dt.Rows.Count == 0)
            {
                // An empty or null table leaves the grid cleared, with the empty layer covering
                // it.
                setEmptyLayerShow();
                return;
            }
            setEmptyLayerHide();
            // 下载线程会增删行, 读表时按表加锁(同 UtilsData)
            lock (dt)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    dgvr.Height = 30;
                    TextAndImageCell tt = new TextAndImageCell();
                    tt.Value = dt.Rows[i]["name"];
                    tt.Image = Utils.getBookType(dt.Rows[i]["typeid"]);
                    dgvr.Cells.Add(tt);
                    DataGridViewTextBoxCell tt2 = new DataGridViewTextBoxCell();
                    tt2.Value = dt.Rows[i]["size"];
                    dgvr.Cells.Add(tt2);
                    DataGridViewTextBoxCell tt3 = new DataGridViewTextBoxCell();
                    dgvr.Cells.Add(tt3);
                    DataGridViewTextBoxCell tt4 = new DataGridViewTextBoxCell();
                    tt4.Value = dt.Rows[i]["bookid"];
                    dgvr.Cells.Add(tt4);
                    dgv_download.Rows.Add(dgvr);
                    // The state cell goes through setStateCell, the same path the callbacks use,
                    // so a reload and a live update show identical text and colour.
                    setStateCell(dgvr, dt.Rows[i]["bookid"], dt.Rows[i]["state"]);
                }
            }
        }

        //状态单元格的文字和颜色
        private void setStateCell(DataGridViewRow dgvr, object bookid, object state)
        {
            // Text and colour both come from UtilsGrid.GetStateInfo for this book id and state.
            StateInfo stateInfo = UtilsGrid.GetStateInfo(bookid, state);
            dgvr.Cells[2].Value = stateInfo.StateText;
            dgvr.Cells[2].Style.ForeColor = stateInfo.StateColor;
        }

        /// <summary>
        /// 下载线程回调, 转到界面线程
        /// </summary>
        public void setDownloadCenterProcess(object bookid, object text, object state)
        {
            // A callback can arrive before the window handle exists or after the form is disposed,
            // when BeginInvoke cannot be used, so the update is dropped.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the update on the UI thread without blocking the download
                // thread.
                this.BeginInvoke(new setDownloadCenterProcessDelegate(setDownloadCenterProcessMethod), bookid, text, state);
            }
            else
            {
                setDownloadCenterProcessMethod(bookid, text, state);
            }
        }

        //更新该书的状态, 书籍离开下载列表或尚未列出时重新加载
        private void setDownloadCenterProcessMethod(object bookid, object text, object state)
        {
            // A book no longer in Global.downloadTable cannot be updated in place, so the whole
            // grid is rebuilt instead.
            if (UtilsData.findDataRow(bookid, Global.downloadTable) == null)
            {
                loadData();
                return;
            }
            foreach (DataGridViewRow dgvr in dgv_download.Rows)
            {
                // Both the cell value and the callback argument are objects, so ids are compared
                // as integers via Utils.StrToInt.
                if (Utils.StrToInt(dgvr.Cells[3].Value) == Utils.StrToInt(bookid))
                {
                    setStateCell(dgvr, bookid, state);
                    // 下载完成后该书随即移出下载列表
                    if (Utils.StrToInt(state) == 5)
                    {
                        // The reload runs after 1000 ms through TaskTools.DelayedRun, so the
                        // finished state stays visible briefly before loadData drops the row.
                        new TaskTools().DelayedRun(1000, this, new Action(this.loadData));
                    }
                    return;
                }
            }
            // The book is in the table but not yet in the grid, so a full reload adds it.
            loadData();
        }

        //显示空数据层
        private void setEmptyLayerShow()
        {
            this.Controls.Add(emptyLayer);
            emptyLayer.BringToFront();
            emptyLayer.Visible = false;
            emptyLayer.Message = "暂无下载任务";
            // The layer is sized to cover the whole form from its top-left corner.
            emptyLayer.resetPosition(0, 0, this.Width, this.Height);
            emptyLayer.SourceType = (int)COMMON.CHECK_NET_FROM.DOWNLOAD_CENTER;
            emptyLayer.frmSource = this;
            emptyLayer.ShowLayer();
        }

        //隐藏空数据层
        private void setEmptyLayerHide()
        {
            // Hiding keeps the layer in Controls, so a later empty state reuses the same instance.
            emptyLayer.Visible = false;
        }

        private void FormDownloadCenter_Shown(object sender, EventArgs e)
        {
            // The first fill happens when the form is shown, not in the constructor.
            loadData();
        }

        private void FormDownloadCenter_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a new delegate for the same method and target cancels the subscription made
            // in the constructor; without it the pool would keep calling this closed form.
            Global.queuePool.mainThread -= new ThreadQueuePool.postDelegate(setDownloadCenterProcess);
        }
    }
}
