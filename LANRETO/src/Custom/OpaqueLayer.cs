/*
 * A child control used as a loading mask. It holds a tip label and places itself over a rectangle
 * in its parent. resetPosition stores the rectangle and centering mode. ShowLayer then either
 * covers the whole rectangle with semi-transparent white or shrinks to the tip's size, and shows
 * itself on top. resetTips changes the text and lays the layer out again. area starts as an empty
 * rectangle, so resetPosition should be called before ShowLayer; otherwise a masked layer gets
 * zero size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LANRETO.Custom
{
    /// <summary>
    /// 加载遮罩层:半透明白色遮罩,中间显示"加载中..."
    /// </summary>
    public class OpaqueLayer : Control
    {
        //遮罩颜色(半透明白色)
        private Color maskColor = Color.FromArgb(200, 255, 255, 255);
        //是否遮罩背景
        private bool isShowBg = true;
        //提示文字是否居中
        private bool isCenter = true;
        //遮罩区域
        private Rectangle area;
        /// <summary>
        /// The tip is an auto-sized label, so layoutLayer positions it from its PreferredSize.
        /// </summary>
        private Label lbl_tips;

        /// <param name="showTips">是否显示提示文字</param>
        public OpaqueLayer(bool showTips)
        {
            // UserPaint together with SupportsTransparentBackColor lets the control accept a
            // BackColor with alpha, as Transparent and maskColor need. Double buffering limits
            // flicker when the layer is resized.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.Transparent;

            lbl_tips = new Label();
            lbl_tips.Name = "lbl_tips";
            lbl_tips.AutoSize = true;
            lbl_tips.Text = "加载中...";
            lbl_tips.Font = new Font("微软雅黑", 10F);
            lbl_tips.ForeColor = Color.DimGray;
            lbl_tips.BackColor = Color.White;
            lbl_tips.BorderStyle = BorderStyle.FixedSingle;
            lbl_tips.Padding = new Padding(16, 8, 16, 8);
            // When showTips is false the label is hidden, but layoutLayer still uses its size.
            lbl_tips.Visible = showTips;
            this.Controls.Add(lbl_tips);
        }

        /// <summary>
        /// 设置遮罩背景色
        /// </summary>
        public void setBG()
        {
            // Only the color changes here; bounds and visibility are left unchanged.
            this.BackColor = maskColor;
        }

        /// <summary>
        /// 设置遮罩区域
        /// </summary>
        /// <param name="isCenter">提示文字是否在区域中居中(否则在左上角)</param>
        public void resetPosition(int x, int y, int width, int height, bool isCenter)
        {
            // The rectangle is in the parent's client coordinates, because layoutLayer assigns it
            // directly to Bounds.
            this.area = new Rectangle(x, y, width, height);
            this.isCenter = isCenter;
            layoutLayer();
        }

        /// <summary>
        /// 显示遮罩
        /// </summary>
        /// <param name="showBg">是否遮罩背景;否时只显示提示框,不挡住界面</param>
        public void ShowLayer(bool showBg)
        {
            this.isShowBg = showBg;
            // Without a mask, the back color is plain white to match the tip label.
            this.BackColor = showBg ? maskColor : Color.White;
            layoutLayer();
            this.Visible = true;
            // BringToFront raises the layer above its siblings, such as a grid filling the same
            // area.
            this.BringToFront();
        }

        /// <summary>
        /// 修改提示文字
        /// </summary>
        public void resetTips(string tips)
        {
            lbl_tips.Text = tips;
            layoutLayer();
        }

        //按当前模式摆放遮罩和提示文字
        private void layoutLayer()
        {
            Size tipSize = lbl_tips.PreferredSize;
            if (isShowBg)
            {
                this.Bounds = area;
                // The label location is relative to the layer, which covers the area. Example:
                // area 400x300 and tip 100x36 give (150, 132). A tip larger than the area gets
                // negative offsets and is clipped.
                lbl_tips.Location = isCenter
                    ? new Point((area.Width - tipSize.Width) / 2, (area.Height - tipSize.Height) / 2)
                    : new Point(0, 0);
            }
            else
            {
                //不遮罩背景:遮罩层缩为提示框大小
                Point loc = isCenter
                    ? new Point(area.X + (area.Width - tipSize.Width) / 2, area.Y + (area.Height - tipSize.Height) / 2)
                    : area.Location;
                // In parent coordinates the layer becomes exactly the tip's size. Example: area
                // (10, 20, 400, 300) with a 100x36 tip gives bounds (160, 152, 100, 36).
                this.Bounds = new Rectangle(loc, tipSize);
                lbl_tips.Location = new Point(0, 0);
            }
        }
    }
}
