namespace LANRETOUpdate
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.dSkinButton2 = new System.Windows.Forms.Button();
            this.dSkinButton1 = new System.Windows.Forms.Button();
            this.labelX1 = new System.Windows.Forms.Label();
            this.process_update = new System.Windows.Forms.ProgressBar();
            this.lbl_desc = new System.Windows.Forms.Label();
            this.lbl_ver = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.BackColor = System.Drawing.Color.Transparent;
            this.panelEx1.Controls.Add(this.linkLabel1);
            this.panelEx1.Controls.Add(this.dSkinButton2);
            this.panelEx1.Controls.Add(this.dSkinButton1);
            this.panelEx1.Controls.Add(this.labelX1);
            this.panelEx1.Controls.Add(this.process_update);
            this.panelEx1.Controls.Add(this.lbl_desc);
            this.panelEx1.Controls.Add(this.lbl_ver);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(384, 222);
            this.panelEx1.TabIndex = 0;
            this.panelEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelEx1_Paint);
            // 
            // dSkinButton2
            // 
            this.dSkinButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton2.Location = new System.Drawing.Point(205, 185);
            this.dSkinButton2.Name = "dSkinButton2";
            this.dSkinButton2.Size = new System.Drawing.Size(85, 25);
            this.dSkinButton2.TabIndex = 11;
            this.dSkinButton2.Text = "关闭";
            this.dSkinButton2.Visible = false;
            this.dSkinButton2.Click += new System.EventHandler(this.dSkinButton2_Click);
            // 
            // dSkinButton1
            // 
            this.dSkinButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton1.Location = new System.Drawing.Point(104, 185);
            this.dSkinButton1.Name = "dSkinButton1";
            this.dSkinButton1.Size = new System.Drawing.Size(85, 25);
            this.dSkinButton1.TabIndex = 10;
            this.dSkinButton1.Text = "确定";
            this.dSkinButton1.Visible = false;
            this.dSkinButton1.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(19, 21);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(110, 16);
            this.labelX1.TabIndex = 4;
            this.labelX1.Text = "更新补丁下载进度:";
            // 
            // process_update
            // 
            this.process_update.BackColor = System.Drawing.Color.White;
            this.process_update.Location = new System.Drawing.Point(19, 48);
            this.process_update.Name = "process_update";
            this.process_update.Size = new System.Drawing.Size(346, 23);
            this.process_update.TabIndex = 3;
            this.process_update.Text = "10%";
            this.process_update.Value = 10;
            // 
            // lbl_desc
            // 
            this.lbl_desc.Location = new System.Drawing.Point(19, 118);
            this.lbl_desc.Name = "lbl_desc";
            this.lbl_desc.Size = new System.Drawing.Size(346, 56);
            this.lbl_desc.TabIndex = 2;
            // 
            // lbl_ver
            // 
            this.lbl_ver.Location = new System.Drawing.Point(19, 86);
            this.lbl_ver.Name = "lbl_ver";
            this.lbl_ver.Size = new System.Drawing.Size(346, 23);
            this.lbl_ver.TabIndex = 1;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel1.Location = new System.Drawing.Point(310, 193);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 12);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "图创官网";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(231)))), ((int)(((byte)(253)))));
            this.ClientSize = new System.Drawing.Size(384, 222);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 260);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 260);
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图创建筑规范在线升级";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEx1;
        private System.Windows.Forms.Label lbl_ver;
        private System.Windows.Forms.Label lbl_desc;
        private System.Windows.Forms.ProgressBar process_update;
        private System.Windows.Forms.Label labelX1;
        private System.Windows.Forms.Button dSkinButton2;
        private System.Windows.Forms.Button dSkinButton1;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
