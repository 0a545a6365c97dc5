/*
 * Shows an "empty" placeholder as a Windows Forms control: an icon above a message, both placed on
 * a white background label, with default text when no Message has been set. The constructor builds
 * the child controls at the control's current size. Callers then use resetPosition to size the
 * layer and center the icon and text, and ShowLayer or SetLabelText to copy Message into the
 * visible label. The retry handler reloads data on the form held in frmSource, choosing the reload
 * method by SourceType, and then hides the layer.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing;
using utility;
namespace LANRETO.Custom
{
    [ToolboxBitmap(typeof(retryLayer))]
    public class emptyLayer : Control
    {
        /// <summary>
        /// 要显示的文字信息
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// 从哪儿调重试控件
        /// </summary>
        public Form frmSource;

        /// <summary>
        /// 需要重试的对象类型
        /// </summary>
        public int SourceType { get; set; }

        private System.Windows.Forms.Label panelBg;
        private DevComponents.DotNetBar.LabelX label;
        private System.Windows.Forms.PictureBox pictureBox_Loading;
        private DevComponents.DotNetBar.ButtonX btn_retry;

        private System.ComponentModel.Container components = new System.ComponentModel.Container();
        public emptyLayer()
        {
            // Message is always unset here because the auto-property has no initializer, so the
            // default text is applied every time; callers can change it afterwards.
            if (string.IsNullOrEmpty(Message))
            {
                Message = "这里空空如也";
            }
            // Opaque stops the control from painting its own background, so the white panelBg
            // child is what fills the visible area.
            this.SetStyle(System.Windows.Forms.ControlStyles.Opaque, true);
            this.CreateControl();

            panelBg = new System.Windows.Forms.Label();
            panelBg.BackColor = System.Drawing.Color.White;
            panelBg.Name = "panelBg";
            // Width and Height are still the control's default size at this point; resetPosition
            // resizes the panel later.
            panelBg.Size = new System.Drawing.Size(Width, Height);
            panelBg.Location = new System.Drawing.Point(0, 0);
            panelBg.Anchor = AnchorStyles.None;

            label = new DevComponents.DotNetBar.LabelX();
            label.Name = "lbl_tips";
            label.Text = Message;
            label.Font = new System.Drawing.Font("宋体", 9F);
            label.ForeColor = System.Drawing.Color.Black;
            label.BackColor = System.Drawing.Color.White;
            
            this.pictureBox_Loading = new System.Windows.Forms.PictureBox();
            this.pictureBox_Loading.BackColor = System.Drawing.Color.White;
            this.pictureBox_Loading.Image = global::LANRETO.Properties.Resources.wb_cate_empty_icon;
            this.pictureBox_Loading.Name = "pictureBox_Loading";
            this.pictureBox_Loading.Size = new System.Drawing.Size(48, 12);
            // AutoSize resizes the box to fit the image, so the 48x12 size set above does not
            // last.
            this.pictureBox_Loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.Controls.Add(panelBg);
            this.panelBg.Controls.Add(this.label);
            this.panelBg.Controls.Add(this.pictureBox_Loading);
            this.BackColor = System.Drawing.Color.Red;
        }
        //重调位置用
        public void resetPosition(int x,int y,int width,int height)
        {
            Width = width;
            Height = height;
            panelBg.Location = new System.Drawing.Point(x, y);
            panelBg.Width = this.Width;
            panelBg.Height = this.Height;
            label.Text = Message;
            using Graphics g = label.CreateGraphics();
            using Font font = new Font("宋体", 9F);
            //测试文字宽度
            SizeF size = g.MeasureString(label.Text, font);
            // The label's width is the measured text width plus 16 px, and its height is fixed at
            // 24.
            label.Size = (new Size((int)size.Width + 16, 24));

            // Centers the icon horizontally and places it 24 px above the vertical center. For
            // example, with Width 400, x 0 and a 48-wide icon, X = (400-48-0)/2 = 176.
            Point imgLoc = new Point((Width - this.pictureBox_Loading.Width - panelBg.Location.X) / 2, this.Location.Y + (Height - this.pictureBox_Loading.Height) / 2 - 24);
            this.pictureBox_Loading.Location = imgLoc;
            this.pictureBox_Loading.Anchor = AnchorStyles.None;

            // Places the label 6 px below the icon, centered and then shifted 16 px right. With
            // Width 400 and a 100-wide label, X = (400-100)/2+16 = 166.
            Point labLoc = new Point((Width - label.Width - panelBg.Location.X) / 2 + 16, this.pictureBox_Loading.Location.Y + pictureBox_Loading.Height + 6);
            label.Location = labLoc;
            label.Anchor = AnchorStyles.None;
        }
        public void ShowLayer()
        {
            label.Text = Message;
            this.Visible = true;
        }

        public void SetLabelText(object paramText)
        {
            // Both Message and the label are updated, so later calls to resetPosition or ShowLayer
            // keep this text. A null argument throws when ToString is called.
            this.Message = paramText.ToString();
            label.Text = paramText.ToString();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// 需要区分一下书架和下载中心
        /// 根据调用的层类型不同进而调用不同的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_retry_Click(object sender, EventArgs e)
        {
            // frmSource must be the form type that matches SourceType. Any other SourceType only
            // hides the layer.
            switch (SourceType)
            {
                case (int)COMMON.CHECK_NET_FROM.BOOKSHELF:
                    (frmSource as FormBookShelf).loadListDataAsync();
                    break;
                case (int)COMMON.CHECK_NET_FROM.DOWNLOAD_CENTER:
                    (frmSource as FormDownloadCenter).loadData();
                    break;
                default: break;
            }
            this.Visible = false;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the component container that is created with the field.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
