namespace LANRETO
{
    partial class FormMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_top = new System.Windows.Forms.Panel();
            this.lbl_title = new DSkin.Controls.DSkinLabel();
            this.btn_setting = new DSkin.Controls.DSkinButton();
            this.btn_login = new DSkin.Controls.DSkinButton();
            this.pnl_left = new System.Windows.Forms.Panel();
            this.btn_store = new DSkin.Controls.DSkinButton();
            this.btn_shelf = new DSkin.Controls.DSkinButton();
            this.btn_download = new DSkin.Controls.DSkinButton();
            this.btn_bookmark = new DSkin.Controls.DSkinButton();
            this.pnl_content = new System.Windows.Forms.Panel();
            this.pnl_top.SuspendLayout();
            this.pnl_left.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_top
            // 
            this.pnl_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.pnl_top.Controls.Add(this.lbl_title);
            this.pnl_top.Controls.Add(this.btn_setting);
            this.pnl_top.Controls.Add(this.btn_login);
            this.pnl_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_top.Location = new System.Drawing.Point(0, 0);
            this.pnl_top.Name = "pnl_top";
            this.pnl_top.Size = new System.Drawing.Size(1086, 58);
            this.pnl_top.TabIndex = 0;
            // 
            // lbl_title
            // 
            this.lbl_title.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_title.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_title.ForeColor = System.Drawing.Color.White;
            this.lbl_title.Location = new System.Drawing.Point(16, 14);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(200, 30);
            this.lbl_title.TabIndex = 2;
            this.lbl_title.Text = "图创建筑规范";
            // 
            // btn_setting
            // 
            this.btn_setting.AdaptImage = true;
            this.btn_setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_setting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_setting.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.btn_setting.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_setting.ButtonBorderWidth = 1;
            this.btn_setting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_setting.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_setting.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_setting.ForeColor = System.Drawing.Color.White;
            this.btn_setting.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_setting.HoverImage = null;
            this.btn_setting.IsPureColor = true;
            this.btn_setting.Location = new System.Drawing.Point(906, 14);
            this.btn_setting.Name = "btn_setting";
            this.btn_setting.NormalImage = null;
            this.btn_setting.PressColor = System.Drawing.Color.Empty;
            this.btn_setting.PressedImage = null;
            this.btn_setting.Radius = 0;
            this.btn_setting.ShowButtonBorder = false;
            this.btn_setting.Size = new System.Drawing.Size(70, 30);
            this.btn_setting.TabIndex = 0;
            this.btn_setting.Text = "设置";
            this.btn_setting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_setting.TextPadding = 0;
            this.btn_setting.Click += new System.EventHandler(this.btn_setting_Click);
            // 
            // btn_login
            // 
            this.btn_login.AdaptImage = true;
            this.btn_login.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_login.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_login.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(96)))), ((int)(((byte)(160)))));
            this.btn_login.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_login.ButtonBorderWidth = 1;
            this.btn_login.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_login.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_login.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_login.ForeColor = System.Drawing.Color.White;
            this.btn_login.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_login.HoverImage = null;
            this.btn_login.IsPureColor = true;
            this.btn_login.Location = new System.Drawing.Point(986, 14);
            this.btn_login.Name = "btn_login";
            this.btn_login.NormalImage = null;
            this.btn_login.PressColor = System.Drawing.Color.Empty;
            this.btn_login.PressedImage = null;
            this.btn_login.Radius = 0;
            this.btn_login.ShowButtonBorder = false;
            this.btn_login.Size = new System.Drawing.Size(90, 30);
            this.btn_login.TabIndex = 1;
            this.btn_login.Text = "登录";
            this.btn_login.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_login.TextPadding = 0;
            this.btn_login.Click += new System.EventHandler(this.btn_login_Click);
            // 
            // pnl_left
            // 
            this.pnl_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.pnl_left.Controls.Add(this.btn_store);
            this.pnl_left.Controls.Add(this.btn_shelf);
            this.pnl_left.Controls.Add(this.btn_download);
            this.pnl_left.Controls.Add(this.btn_bookmark);
            this.pnl_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_left.Location = new System.Drawing.Point(0, 58);
            this.pnl_left.Name = "pnl_left";
            this.pnl_left.Size = new System.Drawing.Size(120, 631);
            this.pnl_left.TabIndex = 1;
            // 
            // btn_store
            // 
            this.btn_store.AdaptImage = true;
            this.btn_store.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_store.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.btn_store.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_store.ButtonBorderWidth = 1;
            this.btn_store.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_store.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_store.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_store.ForeColor = System.Drawing.Color.White;
            this.btn_store.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_store.HoverImage = null;
            this.btn_store.IsPureColor = true;
            this.btn_store.Location = new System.Drawing.Point(0, 20);
            this.btn_store.Name = "btn_store";
            this.btn_store.NormalImage = null;
            this.btn_store.PressColor = System.Drawing.Color.Empty;
            this.btn_store.PressedImage = null;
            this.btn_store.Radius = 0;
            this.btn_store.ShowButtonBorder = false;
            this.btn_store.Size = new System.Drawing.Size(120, 44);
            this.btn_store.TabIndex = 0;
            this.btn_store.Text = "书城";
            this.btn_store.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_store.TextPadding = 0;
            this.btn_store.Click += new System.EventHandler(this.btn_store_Click);
            // 
            // btn_shelf
            // 
            this.btn_shelf.AdaptImage = true;
            this.btn_shelf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_shelf.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.btn_shelf.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_shelf.ButtonBorderWidth = 1;
            this.btn_shelf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_shelf.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_shelf.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_shelf.ForeColor = System.Drawing.Color.White;
            this.btn_shelf.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_shelf.HoverImage = null;
            this.btn_shelf.IsPureColor = true;
            this.btn_shelf.Location = new System.Drawing.Point(0, 70);
            this.btn_shelf.Name = "btn_shelf";
            this.btn_shelf.NormalImage = null;
            this.btn_shelf.PressColor = System.Drawing.Color.Empty;
            this.btn_shelf.PressedImage = null;
            this.btn_shelf.Radius = 0;
            this.btn_shelf.ShowButtonBorder = false;
            this.btn_shelf.Size = new System.Drawing.Size(120, 44);
            this.btn_shelf.TabIndex = 1;
            this.btn_shelf.Text = "书架";
            this.btn_shelf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_shelf.TextPadding = 0;
            this.btn_shelf.Click += new System.EventHandler(this.btn_shelf_Click);
            // 
            // btn_download
            // 
            this.btn_download.AdaptImage = true;
            this.btn_download.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_download.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.btn_download.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_download.ButtonBorderWidth = 1;
            this.btn_download.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_download.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_download.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_download.ForeColor = System.Drawing.Color.White;
            this.btn_download.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_download.HoverImage = null;
            this.btn_download.IsPureColor = true;
            this.btn_download.Location = new System.Drawing.Point(0, 120);
            this.btn_download.Name = "btn_download";
            this.btn_download.NormalImage = null;
            this.btn_download.PressColor = System.Drawing.Color.Empty;
            this.btn_download.PressedImage = null;
            this.btn_download.Radius = 0;
            this.btn_download.ShowButtonBorder = false;
            this.btn_download.Size = new System.Drawing.Size(120, 44);
            this.btn_download.TabIndex = 2;
            this.btn_download.Text = "下载中心";
            this.btn_download.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_download.TextPadding = 0;
            this.btn_download.Click += new System.EventHandler(this.btn_download_Click);
            // 
            // btn_bookmark
            // 
            this.btn_bookmark.AdaptImage = true;
            this.btn_bookmark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_bookmark.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(118)))), ((int)(((byte)(188)))));
            this.btn_bookmark.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_bookmark.ButtonBorderWidth = 1;
            this.btn_bookmark.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_bookmark.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_bookmark.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_bookmark.ForeColor = System.Drawing.Color.White;
            this.btn_bookmark.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(140)))), ((int)(((byte)(210)))));
            this.btn_bookmark.HoverImage = null;
            this.btn_bookmark.IsPureColor = true;
            this.btn_bookmark.Location = new System.Drawing.Point(0, 170);
            this.btn_bookmark.Name = "btn_bookmark";
            this.btn_bookmark.NormalImage = null;
            this.btn_bookmark.PressColor = System.Drawing.Color.Empty;
            this.btn_bookmark.PressedImage = null;
            this.btn_bookmark.Radius = 0;
            this.btn_bookmark.ShowButtonBorder = false;
            this.btn_bookmark.Size = new System.Drawing.Size(120, 44);
            this.btn_bookmark.TabIndex = 3;
            this.btn_bookmark.Text = "收藏/书签";
            this.btn_bookmark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_bookmark.TextPadding = 0;
            this.btn_bookmark.Click += new System.EventHandler(this.btn_bookmark_Click);
            // 
            // pnl_content
            // 
            this.pnl_content.BackColor = System.Drawing.Color.White;
            this.pnl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_content.Location = new System.Drawing.Point(120, 58);
            this.pnl_content.Name = "pnl_content";
            this.pnl_content.Size = new System.Drawing.Size(966, 631);
            this.pnl_content.TabIndex = 2;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1086, 689);
            this.Controls.Add(this.pnl_content);
            this.Controls.Add(this.pnl_left);
            this.Controls.Add(this.pnl_top);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.IsLayeredWindowForm = false;
            this.MinimumSize = new System.Drawing.Size(1000, 640);
            this.Name = "FormMain";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图创建筑规范";
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.Controls.SetChildIndex(this.opalayer, 0);
            this.pnl_top.ResumeLayout(false);
            this.pnl_left.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_top;
        private DSkin.Controls.DSkinLabel lbl_title;
        private DSkin.Controls.DSkinButton btn_setting;
        private DSkin.Controls.DSkinButton btn_login;
        private System.Windows.Forms.Panel pnl_left;
        private DSkin.Controls.DSkinButton btn_store;
        private DSkin.Controls.DSkinButton btn_shelf;
        private DSkin.Controls.DSkinButton btn_download;
        private DSkin.Controls.DSkinButton btn_bookmark;
        private System.Windows.Forms.Panel pnl_content;
    }
}
