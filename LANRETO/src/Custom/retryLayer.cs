/*
 * Shows an error prompt over part of a form: a white panel holding an image, a message and a retry
 * button, stacked and centred by resetPosition. The constructor builds the child controls with a
 * default message. Callers then call resetPosition to size and place them, and ShowLayer to make
 * the layer visible. On retry, SourceType picks which FrmBookStore loader to call on frmSource.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANRETO.Custom
{
    /// <summary>
    /// 提示
    /// </summary>
    [ToolboxBitmap(typeof(retryLayer))]
    public class retryLayer : Control
    {
        /// <summary>
        /// The retry handler casts this form to FrmBookStore and calls one of its loaders.
        /// </summary>
        public Form frmSource;
        private LabelX label;
        private Label panelBg;
        private PictureBox pictureBox_Loading;
        private ButtonX btn_retry;
        public string Message { get; set; }
        /// <summary>
        /// 1-获取分类，
        /// 2-搜索，3-刷新
        /// </summary>
        public int SourceType { get; set; }
        #region 构造函数
        private Container components = new System.ComponentModel.Container();

        public retryLayer()
        {
            // On a new instance Message is still unset here, so it always takes the default text,
            // which the label then shows.
            if (string.IsNullOrEmpty(Message))
                Message = "请求出现异常,请重试";
            this.SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            panelBg = new Label();
            panelBg.BackColor = Color.White;
            panelBg.Name = "panelBg";
            // Takes the control's size at construction. resetPosition and OnPaint resize the panel
            // later.
            panelBg.Size = new Size(this.Width, this.Height);
            panelBg.Location = new Point(0, 0);
            panelBg.Anchor = AnchorStyles.None;

            label = new LabelX();
            label.Name = "lbl_tips";
            label.Text = Message;
            label.Font = new Font("宋体", 9);
            label.ForeColor = Color.Black;
            label.BackColor = Color.White;

            btn_retry = new ButtonX();
            btn_retry.Name = "btn_retry";
            btn_retry.Text = "重试";
            btn_retry.Size = new System.Drawing.Size(72, 24);
            btn_retry.Click += btn_retry_Click;

            pictureBox_Loading = new System.Windows.Forms.PictureBox();
            pictureBox_Loading.BackColor = System.Drawing.Color.Transparent;
            pictureBox_Loading.Image = Properties.Resources.blue_16;
            pictureBox_Loading.Name = "pictureBox_Loading";
            pictureBox_Loading.Size = new System.Drawing.Size(48, 48);
            // AutoSize makes the box take the image's own size, replacing the 48x48 set just
            // above.
            pictureBox_Loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

            this.Controls.Add(panelBg);
            panelBg.Controls.Add(label);
            panelBg.Controls.Add(btn_retry);
            panelBg.Controls.Add(pictureBox_Loading);
            this.BackColor = Color.Red;
        }
        #endregion
        /// <summary>
        /// Centres the image, then puts the label 6 pixels below it and the button 12 pixels below
        /// the label. For example, with width 400, height 300, x 0, Location.Y 0 and a 48-pixel
        /// image, the image sits at (176, 126), the label at y 180 and the button at y 240.
        /// </summary>
        public void resetPosition(int x,int y,int width,int height)
        {
            this.Width = width;
            this.Height = height;
            panelBg.Location = new Point(x, y);
            panelBg.Width = this.Width;
            panelBg.Height = this.Height;

            using Graphics g = label.CreateGraphics();
            using Font font = new Font("宋体", 9);
            // Label width is the measured text width plus 16 pixels of padding. A text 120.4
            // pixels wide gives a label 136 pixels wide.
            var siz=g.MeasureString(label.Text, font);
            label.Size=new System.Drawing.Size((int)siz.Width+16,24);
            // Child positions are relative to panelBg, so the panel's x offset is taken off before
            // halving.
            var imgLocPoint = new Point((Width- pictureBox_Loading.Width-panelBg.Location.X) / 2, this.Location.Y +(this.Height - pictureBox_Loading.Height) / 2);
            pictureBox_Loading.Location = imgLocPoint;
            pictureBox_Loading.Anchor = AnchorStyles.None;

            var point = new Point((Width - label.Width - panelBg.Location.X) / 2, pictureBox_Loading.Location.Y + pictureBox_Loading.Height+6);
            label.Location = point;
            label.Anchor = AnchorStyles.None;

            var point2 = new Point((Width - btn_retry.Width - panelBg.Location.X) / 2, label.Location.Y + label.Height + 12);
            btn_retry.Location = point2;
            btn_retry.Anchor = AnchorStyles.None;
        }
        /// <summary>
        /// 显示
        /// </summary>
        public void ShowLayer()
        {
            Visible = true;
        }
        /// <summary>
        /// Calls ToString on the argument, so a null argument throws. The label is not re-measured
        /// until resetPosition runs again.
        /// </summary>
        public void SetLabelText(Object paramText)
        {
            this.Message = paramText.ToString();
            label.Text = paramText.ToString();
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Visible = false;
        }
        /// <summary>
        /// This handler does not hide the layer.
        /// </summary>
        private void btn_retry_Click(object sender, EventArgs e)
        {
            // frmSource must be a FrmBookStore, or the call throws NullReferenceException. Any
            // SourceType other than 1, 2 or 3 does nothing.
            switch (SourceType)
            {
                //获取分类
                case 1: (frmSource as FrmBookStore).loadTreeData(); break;
                //搜索
                case 2: (frmSource as FrmBookStore).loadDataSearch((frmSource as FrmBookStore).isSearchCate); break;
                //加载数据
                case 3: (frmSource as FrmBookStore).loadData(0); break;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Keeps the background panel the same size as the control on every repaint.
            this.panelBg.Width=this.Size.Width;
            this.panelBg.Height = this.Size.Height;
            
        }
    }
}
