namespace LANRETO
{
    partial class FormDownloadCenter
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv_download = new LANRETO.Custom.DataGridViewCustome();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_download)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_download
            // 
            this.dgv_download.AllowUserToAddRows = false;
            this.dgv_download.AllowUserToDeleteRows = false;
            this.dgv_download.AllowUserToResizeRows = false;
            this.dgv_download.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_download.BackgroundColor = System.Drawing.Color.White;
            this.dgv_download.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_download.ColumnHeadersHeight = 40;
            this.dgv_download.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_download.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_download.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_download.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgv_download.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_download.HighlightSelectedColumnHeaders = false;
            this.dgv_download.Location = new System.Drawing.Point(0, 0);
            this.dgv_download.Name = "dgv_download";
            this.dgv_download.RowHeadersVisible = false;
            this.dgv_download.RowTemplate.Height = 23;
            this.dgv_download.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgv_download.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_download.Size = new System.Drawing.Size(966, 631);
            this.dgv_download.TabIndex = 0;
            // 
            // FormDownloadCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(966, 631);
            this.ControlBox = false;
            this.Controls.Add(this.dgv_download);
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsLayeredWindowForm = false;
            this.Name = "FormDownloadCenter";
            this.Text = "";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDownloadCenter_FormClosed);
            this.Shown += new System.EventHandler(this.FormDownloadCenter_Shown);
            this.Controls.SetChildIndex(this.dgv_download, 0);
            this.Controls.SetChildIndex(this.opalayer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_download)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private LANRETO.Custom.DataGridViewCustome dgv_download;
    }
}
