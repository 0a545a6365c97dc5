/*
 * Splash window that loads application data without blocking its own painting. When shown, it
 * repaints and then uses TaskTools to run loadAppData on a background thread. The callback sets
 * DialogResult to OK on success or Cancel on any exception, then closes. loadAppData fills the
 * shared Global state: the config, the download, local-book and collect tables, the download queue
 * pool and the login flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANRETO.Custom;

namespace LANRETO
{
    /// <summary>
    /// 启动画面: 在后台线程加载数据库、配置、下载队列, 成功为OK, 失败为Cancel
    /// </summary>
    public class FormStart : BaseDSkinForm
    {
        private IContainer components = null;

        private DSkin.Controls.DSkinLabel lbl_title;

        private DSkin.Controls.DSkinLabel lbl_tips;

        public FormStart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 启动时加载的全部数据(数据库不存在时由SQLiteDBHelper按schema.sql建立)
        /// </summary>
        public static void loadAppData()
        {
            //配置
            UtilsData.loadConfig();
            //下载列表、本地书籍、收藏
            Global.downloadTable = SQLiteDBHelper.ExecuteDataTable("select * from downloadlist");
            Global.nativeBookTable = SQLiteDBHelper.ExecuteDataTable("select * from nativebooklist");
            Global.collectTable = SQLiteDBHelper.ExecuteDataTable("select * from collectlist");
            //下载队列
            Global.queuePool = new ThreadQueuePool(10, 3);
            //有令牌即为已登录
            Global.isLogin = !string.IsNullOrEmpty(Global.configModel.logpwd);
        }

        //后台线程方法
        private bool asyncMethod_load()
        {
            try
            {
                // An exception from any step is logged and reported as failure. Globals set before
                // the failure keep their values.
                loadAppData();
                return true;
            }
            catch (Exception ex)
            {
                Utils.writeLog("FormStart", ex.ToString());
                return false;
            }
        }

        //回调主线程
        private void asyncMethodCallback_load(bool isSuccess)
        {
            // The dialog result is the only signal of success or failure passed back to whoever
            // opened this form.
            this.DialogResult = isSuccess ? DialogResult.OK : DialogResult.Cancel;
            this.Close();
        }

        private void FormStart_Shown(object sender, EventArgs e)
        {
            //先画出启动画面再加载
            this.Refresh();
            TaskTools taskTools = new TaskTools();
            taskTools.Run(this, new Func<bool>(this.asyncMethod_load), new Action<bool>(this.asyncMethodCallback_load));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_title = new DSkin.Controls.DSkinLabel();
            this.lbl_tips = new DSkin.Controls.DSkinLabel();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            this.lbl_title.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_title.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_title.ForeColor = System.Drawing.Color.White;
            this.lbl_title.Location = new System.Drawing.Point(100, 70);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(200, 36);
            this.lbl_title.TabIndex = 0;
            this.lbl_title.Text = "图创建筑规范";
            // 
            // lbl_tips
            // 
            this.lbl_tips.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_tips.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_tips.ForeColor = System.Drawing.Color.White;
            this.lbl_tips.Location = new System.Drawing.Point(150, 150);
            this.lbl_tips.Name = "lbl_tips";
            this.lbl_tips.Size = new System.Drawing.Size(120, 18);
            this.lbl_tips.TabIndex = 1;
            this.lbl_tips.Text = "正在加载数据...";
            // 
            // FormStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(400, 220);
            this.Controls.Add(this.lbl_tips);
            this.Controls.Add(this.lbl_title);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStart";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图创建筑规范";
            this.Shown += new System.EventHandler(this.FormStart_Shown);
            this.Controls.SetChildIndex(this.opalayer, 0);
            this.ResumeLayout(false);
        }
    }
}
