/*
 * Dialog that shows the user's current membership level and a link to the upgrade page. The level
 * label shows one text when Global.configModel.typeid is 0 and another for any other value. The
 * website button opens server_domain + "/?act=upgrade" with the system's default handler. If that
 * fails, the error is logged and the same address is shown for the user to open by hand.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace LANRETO
{
    /// <summary>
    /// 会员升级提示: 说明当前会员等级, 钻石会员通过手机或官网购买
    /// </summary>
    public class FormUpgrade : BaseDSkinForm
    {
        private IContainer components = null;

        private DSkin.Controls.DSkinLabel lbl_level;

        private DSkin.Controls.DSkinLabel lbl_tips;

        private DSkin.Controls.DSkinButton btn_website;

        private DSkin.Controls.DSkinButton btn_close;

        public FormUpgrade(FormMain frmMain, int source)
        {
            this.InitializeComponent();
            this.lbl_level.Text = "您当前是" + (Global.configModel.typeid == 0 ? "普通会员" : "白金会员(手机版)");
        }

        //前往官网
        private void btn_website_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start hands the URL to the shell, which opens it in the default browser.
                Process.Start(ServiceDataCore.server_domain + "/?act=upgrade");
            }
            catch (Exception ex)
            {
                Utils.writeLog("FormUpgrade", ex.ToString());
                MessageBox.Show("无法打开浏览器,请访问" + ServiceDataCore.server_domain + "/?act=upgrade", "提示");
            }
        }

        //关闭
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.lbl_level = new DSkin.Controls.DSkinLabel();
            this.lbl_tips = new DSkin.Controls.DSkinLabel();
            this.btn_website = new DSkin.Controls.DSkinButton();
            this.btn_close = new DSkin.Controls.DSkinButton();
            this.SuspendLayout();
            // 
            // lbl_level
            // 
            this.lbl_level.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_level.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_level.Location = new System.Drawing.Point(40, 50);
            this.lbl_level.Name = "lbl_level";
            this.lbl_level.Size = new System.Drawing.Size(340, 20);
            this.lbl_level.TabIndex = 0;
            this.lbl_level.Text = "您当前是普通会员";
            // 
            // lbl_tips
            // 
            this.lbl_tips.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_tips.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_tips.Location = new System.Drawing.Point(40, 85);
            this.lbl_tips.Name = "lbl_tips";
            this.lbl_tips.Size = new System.Drawing.Size(340, 40);
            this.lbl_tips.TabIndex = 1;
            this.lbl_tips.Text = "升级为钻石会员,下载无任何限制。钻石会员可通过手机或官网购买。";
            // 
            // btn_website
            // 
            this.btn_website.AdaptImage = true;
            this.btn_website.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_website.BaseColor = System.Drawing.Color.White;
            this.btn_website.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_website.ButtonBorderWidth = 1;
            this.btn_website.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_website.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_website.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.btn_website.HoverImage = null;
            this.btn_website.IsPureColor = true;
            this.btn_website.Location = new System.Drawing.Point(110, 150);
            this.btn_website.Name = "btn_website";
            this.btn_website.NormalImage = null;
            this.btn_website.PressColor = System.Drawing.Color.LightGray;
            this.btn_website.PressedImage = null;
            this.btn_website.Radius = 4;
            this.btn_website.ShowButtonBorder = true;
            this.btn_website.Size = new System.Drawing.Size(85, 25);
            this.btn_website.TabIndex = 2;
            this.btn_website.Text = "前往官网";
            this.btn_website.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_website.TextPadding = 0;
            this.btn_website.Click += new System.EventHandler(this.btn_website_Click);
            // 
            // btn_close
            // 
            this.btn_close.AdaptImage = true;
            this.btn_close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_close.BaseColor = System.Drawing.Color.White;
            this.btn_close.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_close.ButtonBorderWidth = 1;
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_close.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_close.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.btn_close.HoverImage = null;
            this.btn_close.IsPureColor = true;
            this.btn_close.Location = new System.Drawing.Point(220, 150);
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalImage = null;
            this.btn_close.PressColor = System.Drawing.Color.LightGray;
            this.btn_close.PressedImage = null;
            this.btn_close.Radius = 4;
            this.btn_close.ShowButtonBorder = true;
            this.btn_close.Size = new System.Drawing.Size(85, 25);
            this.btn_close.TabIndex = 3;
            this.btn_close.Text = "关闭";
            this.btn_close.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_close.TextPadding = 0;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // FormUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(420, 210);
            this.Controls.Add(this.lbl_level);
            this.Controls.Add(this.lbl_tips);
            this.Controls.Add(this.btn_website);
            this.Controls.Add(this.btn_close);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MoveMode = DSkin.Forms.MoveModes.Title;
            this.Name = "FormUpgrade";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "会员升级";
            this.Controls.SetChildIndex(this.lbl_level, 0);
            this.Controls.SetChildIndex(this.lbl_tips, 0);
            this.Controls.SetChildIndex(this.btn_website, 0);
            this.Controls.SetChildIndex(this.btn_close, 0);
            this.Controls.SetChildIndex(this.opalayer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
