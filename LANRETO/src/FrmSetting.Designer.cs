namespace LANRETO
{
    partial class FrmSetting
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetting));
            this.dSkinButton1 = new DSkin.Controls.DSkinButton();
            this.dSkinButton2 = new DSkin.Controls.DSkinButton();
            this.dSkinLabel1 = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel2 = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel3 = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel4 = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel5 = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel6 = new DSkin.Controls.DSkinLabel();
            this.dSkinButton3 = new DSkin.Controls.DSkinButton();
            this.skinComboBox1 = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel7 = new DSkin.Controls.DSkinLabel();
            this.dSkinButton4 = new DSkin.Controls.DSkinButton();
            this.skinLabel1 = new DSkin.Controls.DSkinLabel();
            this.dSkinTextBox1 = new DSkin.Controls.DSkinTextBox();
            this.dSkinTextBox2 = new DSkin.Controls.DSkinTextBox();
            this.dSkinTextBox3 = new DSkin.Controls.DSkinTextBox();
            this.dSkinTextBox4 = new DSkin.Controls.DSkinTextBox();
            this.dSkinTextBox6 = new DSkin.Controls.DSkinTextBox();
            this.dSkinButton5 = new DSkin.Controls.DSkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.skinComboBox1.InnerListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dSkinButton1
            // 
            this.dSkinButton1.AdaptImage = true;
            this.dSkinButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton1.BaseColor = System.Drawing.Color.White;
            this.dSkinButton1.ButtonBorderColor = System.Drawing.Color.Gray;
            this.dSkinButton1.ButtonBorderWidth = 1;
            this.dSkinButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton1.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.dSkinButton1.HoverImage = null;
            this.dSkinButton1.IsPureColor = true;
            this.dSkinButton1.Location = new System.Drawing.Point(240, 312);
            this.dSkinButton1.Name = "dSkinButton1";
            this.dSkinButton1.NormalImage = null;
            this.dSkinButton1.PressColor = System.Drawing.Color.LightGray;
            this.dSkinButton1.PressedImage = null;
            this.dSkinButton1.Radius = 4;
            this.dSkinButton1.ShowButtonBorder = true;
            this.dSkinButton1.Size = new System.Drawing.Size(85, 25);
            this.dSkinButton1.TabIndex = 8;
            this.dSkinButton1.Text = "确定";
            this.dSkinButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkinButton1.TextPadding = 0;
            this.dSkinButton1.Click += new System.EventHandler(this.dSkinButton1_Click);
            // 
            // dSkinButton2
            // 
            this.dSkinButton2.AdaptImage = true;
            this.dSkinButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton2.BaseColor = System.Drawing.Color.White;
            this.dSkinButton2.ButtonBorderColor = System.Drawing.Color.Gray;
            this.dSkinButton2.ButtonBorderWidth = 1;
            this.dSkinButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton2.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.dSkinButton2.HoverImage = null;
            this.dSkinButton2.IsPureColor = true;
            this.dSkinButton2.Location = new System.Drawing.Point(331, 312);
            this.dSkinButton2.Name = "dSkinButton2";
            this.dSkinButton2.NormalImage = null;
            this.dSkinButton2.PressColor = System.Drawing.Color.LightGray;
            this.dSkinButton2.PressedImage = null;
            this.dSkinButton2.Radius = 4;
            this.dSkinButton2.ShowButtonBorder = true;
            this.dSkinButton2.Size = new System.Drawing.Size(85, 25);
            this.dSkinButton2.TabIndex = 9;
            this.dSkinButton2.Text = "取消";
            this.dSkinButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkinButton2.TextPadding = 0;
            this.dSkinButton2.Click += new System.EventHandler(this.dSkinButton2_Click);
            // 
            // dSkinLabel1
            // 
            this.dSkinLabel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel1.Location = new System.Drawing.Point(14, 47);
            this.dSkinLabel1.Name = "dSkinLabel1";
            this.dSkinLabel1.Size = new System.Drawing.Size(54, 18);
            this.dSkinLabel1.TabIndex = 10;
            this.dSkinLabel1.Text = "网络设置";
            // 
            // dSkinLabel2
            // 
            this.dSkinLabel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel2.Location = new System.Drawing.Point(28, 82);
            this.dSkinLabel2.Name = "dSkinLabel2";
            this.dSkinLabel2.Size = new System.Drawing.Size(32, 18);
            this.dSkinLabel2.TabIndex = 11;
            this.dSkinLabel2.Text = "类型:";
            // 
            // dSkinLabel3
            // 
            this.dSkinLabel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel3.Location = new System.Drawing.Point(15, 139);
            this.dSkinLabel3.Name = "dSkinLabel3";
            this.dSkinLabel3.Size = new System.Drawing.Size(45, 18);
            this.dSkinLabel3.TabIndex = 12;
            this.dSkinLabel3.Text = "用户名:";
            // 
            // dSkinLabel4
            // 
            this.dSkinLabel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel4.Location = new System.Drawing.Point(28, 109);
            this.dSkinLabel4.Name = "dSkinLabel4";
            this.dSkinLabel4.Size = new System.Drawing.Size(32, 18);
            this.dSkinLabel4.TabIndex = 13;
            this.dSkinLabel4.Text = "地址:";
            // 
            // dSkinLabel5
            // 
            this.dSkinLabel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel5.Location = new System.Drawing.Point(210, 141);
            this.dSkinLabel5.Name = "dSkinLabel5";
            this.dSkinLabel5.Size = new System.Drawing.Size(32, 18);
            this.dSkinLabel5.TabIndex = 14;
            this.dSkinLabel5.Text = "密码:";
            // 
            // dSkinLabel6
            // 
            this.dSkinLabel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel6.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel6.Location = new System.Drawing.Point(210, 109);
            this.dSkinLabel6.Name = "dSkinLabel6";
            this.dSkinLabel6.Size = new System.Drawing.Size(32, 18);
            this.dSkinLabel6.TabIndex = 15;
            this.dSkinLabel6.Text = "端口:";
            // 
            // dSkinButton3
            // 
            this.dSkinButton3.AdaptImage = true;
            this.dSkinButton3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton3.BaseColor = System.Drawing.Color.White;
            this.dSkinButton3.ButtonBorderColor = System.Drawing.Color.Gray;
            this.dSkinButton3.ButtonBorderWidth = 1;
            this.dSkinButton3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton3.ForeColor = System.Drawing.Color.Black;
            this.dSkinButton3.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.dSkinButton3.HoverImage = null;
            this.dSkinButton3.IsPureColor = true;
            this.dSkinButton3.Location = new System.Drawing.Point(329, 133);
            this.dSkinButton3.Name = "dSkinButton3";
            this.dSkinButton3.NormalImage = null;
            this.dSkinButton3.PressColor = System.Drawing.Color.LightGray;
            this.dSkinButton3.PressedImage = null;
            this.dSkinButton3.Radius = 4;
            this.dSkinButton3.ShowButtonBorder = true;
            this.dSkinButton3.Size = new System.Drawing.Size(65, 25);
            this.dSkinButton3.TabIndex = 33;
            this.dSkinButton3.Text = "测试连接";
            this.dSkinButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkinButton3.TextInnerPadding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.dSkinButton3.TextPadding = 0;
            this.dSkinButton3.Click += new System.EventHandler(this.dSkinButton3_Click);
            // 
            // skinComboBox1
            // 
            this.skinComboBox1.AdaptImage = true;
            this.skinComboBox1.AutoDrawSelecedItem = true;
            this.skinComboBox1.BackColor = System.Drawing.Color.White;
            this.skinComboBox1.BaseColor = System.Drawing.Color.White;
            this.skinComboBox1.ButtonBorderColor = System.Drawing.Color.Gray;
            this.skinComboBox1.ButtonBorderWidth = 1;
            this.skinComboBox1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinComboBox1.HoverColor = System.Drawing.Color.Empty;
            this.skinComboBox1.HoverImage = null;
            // 
            // 
            // 
            this.skinComboBox1.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.skinComboBox1.InnerListBox.Name = "";
            this.skinComboBox1.InnerListBox.Size = new System.Drawing.Size(0, 25);
            this.skinComboBox1.InnerListBox.TabIndex = 0;
            this.skinComboBox1.InnerListBox.Value = 0D;
            this.skinComboBox1.IsDrawText = false;
            this.skinComboBox1.IsPureColor = false;
            this.skinComboBox1.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.skinComboBox1.Location = new System.Drawing.Point(66, 78);
            this.skinComboBox1.Name = "skinComboBox1";
            this.skinComboBox1.NormalImage = null;
            this.skinComboBox1.PaddingLeft = 2;
            this.skinComboBox1.PressColor = System.Drawing.Color.Empty;
            this.skinComboBox1.PressedImage = null;
            this.skinComboBox1.Radius = 0;
            this.skinComboBox1.SelectedIndex = -1;
            this.skinComboBox1.ShowArrow = true;
            this.skinComboBox1.ShowButtonBorder = true;
            this.skinComboBox1.Size = new System.Drawing.Size(121, 22);
            this.skinComboBox1.TabIndex = 34;
            this.skinComboBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.skinComboBox1.TextPadding = 3;
            // 
            // 
            // 
            this.skinComboBox1.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.skinComboBox1.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.skinComboBox1.ToolStripDropDown.MinimumSize = new System.Drawing.Size(0, 0);
            this.skinComboBox1.ToolStripDropDown.Name = "";
            this.skinComboBox1.ToolStripDropDown.Resizable = false;
            this.skinComboBox1.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.skinComboBox1.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.skinComboBox1.ToolStripDropDown.Size = new System.Drawing.Size(2, 25);
            this.skinComboBox1.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.skinComboBox1.SelectedIndexChanged += new System.EventHandler(this.skinComboBox1_SelectedIndexChanged);
            // 
            // dSkinLabel7
            // 
            this.dSkinLabel7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinLabel7.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel7.Location = new System.Drawing.Point(14, 194);
            this.dSkinLabel7.Name = "dSkinLabel7";
            this.dSkinLabel7.Size = new System.Drawing.Size(79, 18);
            this.dSkinLabel7.TabIndex = 35;
            this.dSkinLabel7.Text = "存储目录设置";
            // 
            // dSkinButton4
            // 
            this.dSkinButton4.AdaptImage = true;
            this.dSkinButton4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton4.BaseColor = System.Drawing.Color.White;
            this.dSkinButton4.ButtonBorderColor = System.Drawing.Color.Gray;
            this.dSkinButton4.ButtonBorderWidth = 1;
            this.dSkinButton4.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton4.ForeColor = System.Drawing.Color.Black;
            this.dSkinButton4.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.dSkinButton4.HoverImage = null;
            this.dSkinButton4.IsPureColor = true;
            this.dSkinButton4.Location = new System.Drawing.Point(265, 229);
            this.dSkinButton4.Name = "dSkinButton4";
            this.dSkinButton4.NormalImage = null;
            this.dSkinButton4.PressColor = System.Drawing.Color.LightGray;
            this.dSkinButton4.PressedImage = null;
            this.dSkinButton4.Radius = 4;
            this.dSkinButton4.ShowButtonBorder = true;
            this.dSkinButton4.Size = new System.Drawing.Size(65, 25);
            this.dSkinButton4.TabIndex = 37;
            this.dSkinButton4.Text = "选择";
            this.dSkinButton4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkinButton4.TextInnerPadding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.dSkinButton4.TextPadding = 0;
            this.dSkinButton4.Click += new System.EventHandler(this.dSkinButton4_Click);
            // 
            // skinLabel1
            // 
            this.skinLabel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.skinLabel1.Location = new System.Drawing.Point(63, 265);
            this.skinLabel1.Name = "skinLabel1";
            this.skinLabel1.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.skinLabel1.Size = new System.Drawing.Size(279, 18);
            this.skinLabel1.TabIndex = 38;
            this.skinLabel1.Text = "用于保存下载书籍的目录,建议选择空间较大的盘符";
            // 
            // dSkinTextBox1
            // 
            this.dSkinTextBox1.BitmapCache = false;
            this.dSkinTextBox1.Location = new System.Drawing.Point(66, 106);
            this.dSkinTextBox1.Name = "dSkinTextBox1";
            this.dSkinTextBox1.Size = new System.Drawing.Size(138, 21);
            this.dSkinTextBox1.TabIndex = 40;
            this.dSkinTextBox1.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkinTextBox1.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinTextBox1.WaterText = "";
            this.dSkinTextBox1.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinTextBox2
            // 
            this.dSkinTextBox2.BitmapCache = false;
            this.dSkinTextBox2.Location = new System.Drawing.Point(248, 106);
            this.dSkinTextBox2.Name = "dSkinTextBox2";
            this.dSkinTextBox2.Size = new System.Drawing.Size(68, 21);
            this.dSkinTextBox2.TabIndex = 41;
            this.dSkinTextBox2.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkinTextBox2.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinTextBox2.WaterText = "";
            this.dSkinTextBox2.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinTextBox3
            // 
            this.dSkinTextBox3.BitmapCache = false;
            this.dSkinTextBox3.Location = new System.Drawing.Point(66, 136);
            this.dSkinTextBox3.Name = "dSkinTextBox3";
            this.dSkinTextBox3.Size = new System.Drawing.Size(138, 21);
            this.dSkinTextBox3.TabIndex = 42;
            this.dSkinTextBox3.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkinTextBox3.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinTextBox3.WaterText = "";
            this.dSkinTextBox3.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinTextBox4
            // 
            this.dSkinTextBox4.BitmapCache = false;
            this.dSkinTextBox4.Location = new System.Drawing.Point(248, 136);
            this.dSkinTextBox4.Name = "dSkinTextBox4";
            this.dSkinTextBox4.Size = new System.Drawing.Size(68, 21);
            this.dSkinTextBox4.TabIndex = 43;
            this.dSkinTextBox4.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkinTextBox4.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinTextBox4.WaterText = "";
            this.dSkinTextBox4.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinTextBox6
            // 
            this.dSkinTextBox6.BitmapCache = false;
            this.dSkinTextBox6.Location = new System.Drawing.Point(66, 231);
            this.dSkinTextBox6.Name = "dSkinTextBox6";
            this.dSkinTextBox6.ReadOnly = true;
            this.dSkinTextBox6.Size = new System.Drawing.Size(193, 21);
            this.dSkinTextBox6.TabIndex = 44;
            this.dSkinTextBox6.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkinTextBox6.WaterColor = System.Drawing.Color.White;
            this.dSkinTextBox6.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinTextBox6.WaterText = "";
            this.dSkinTextBox6.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinButton5
            // 
            this.dSkinButton5.AdaptImage = true;
            this.dSkinButton5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkinButton5.BaseColor = System.Drawing.Color.White;
            this.dSkinButton5.ButtonBorderColor = System.Drawing.Color.Gray;
            this.dSkinButton5.ButtonBorderWidth = 1;
            this.dSkinButton5.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinButton5.ForeColor = System.Drawing.Color.Black;
            this.dSkinButton5.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.dSkinButton5.HoverImage = null;
            this.dSkinButton5.IsPureColor = true;
            this.dSkinButton5.Location = new System.Drawing.Point(336, 229);
            this.dSkinButton5.Name = "dSkinButton5";
            this.dSkinButton5.NormalImage = null;
            this.dSkinButton5.PressColor = System.Drawing.Color.LightGray;
            this.dSkinButton5.PressedImage = null;
            this.dSkinButton5.Radius = 4;
            this.dSkinButton5.ShowButtonBorder = true;
            this.dSkinButton5.Size = new System.Drawing.Size(65, 25);
            this.dSkinButton5.TabIndex = 45;
            this.dSkinButton5.Text = "还原";
            this.dSkinButton5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkinButton5.TextInnerPadding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.dSkinButton5.TextPadding = 0;
            this.dSkinButton5.Click += new System.EventHandler(this.dSkinButton5_Click);
            // 
            // FrmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(430, 342);
            this.CloseBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("FrmSetting.CloseBox.HoverImage")));
            this.CloseBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("FrmSetting.CloseBox.NormalImage")));
            this.CloseBox.PressImage = ((System.Drawing.Image)(resources.GetObject("FrmSetting.CloseBox.PressImage")));
            this.Controls.Add(this.dSkinButton5);
            this.Controls.Add(this.dSkinTextBox6);
            this.Controls.Add(this.dSkinTextBox4);
            this.Controls.Add(this.dSkinTextBox3);
            this.Controls.Add(this.dSkinTextBox2);
            this.Controls.Add(this.dSkinTextBox1);
            this.Controls.Add(this.skinLabel1);
            this.Controls.Add(this.dSkinButton4);
            this.Controls.Add(this.dSkinLabel7);
            this.Controls.Add(this.skinComboBox1);
            this.Controls.Add(this.dSkinButton3);
            this.Controls.Add(this.dSkinLabel6);
            this.Controls.Add(this.dSkinLabel5);
            this.Controls.Add(this.dSkinLabel4);
            this.Controls.Add(this.dSkinLabel3);
            this.Controls.Add(this.dSkinLabel2);
            this.Controls.Add(this.dSkinLabel1);
            this.Controls.Add(this.dSkinButton2);
            this.Controls.Add(this.dSkinButton1);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MoveMode = DSkin.Forms.MoveModes.Title;
            this.Name = "FrmSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSetting_FormClosed);
            this.Shown += new System.EventHandler(this.FrmSetting_Shown);
            this.Controls.SetChildIndex(this.opalayer, 0);
            this.Controls.SetChildIndex(this.dSkinButton1, 0);
            this.Controls.SetChildIndex(this.dSkinButton2, 0);
            this.Controls.SetChildIndex(this.dSkinLabel1, 0);
            this.Controls.SetChildIndex(this.dSkinLabel2, 0);
            this.Controls.SetChildIndex(this.dSkinLabel3, 0);
            this.Controls.SetChildIndex(this.dSkinLabel4, 0);
            this.Controls.SetChildIndex(this.dSkinLabel5, 0);
            this.Controls.SetChildIndex(this.dSkinLabel6, 0);
            this.Controls.SetChildIndex(this.dSkinButton3, 0);
            this.Controls.SetChildIndex(this.skinComboBox1, 0);
            this.Controls.SetChildIndex(this.dSkinLabel7, 0);
            this.Controls.SetChildIndex(this.dSkinButton4, 0);
            this.Controls.SetChildIndex(this.skinLabel1, 0);
            this.Controls.SetChildIndex(this.dSkinTextBox1, 0);
            this.Controls.SetChildIndex(this.dSkinTextBox2, 0);
            this.Controls.SetChildIndex(this.dSkinTextBox3, 0);
            this.Controls.SetChildIndex(this.dSkinTextBox4, 0);
            this.Controls.SetChildIndex(this.dSkinTextBox6, 0);
            this.Controls.SetChildIndex(this.dSkinButton5, 0);
            ((System.ComponentModel.ISupportInitialize)(this.skinComboBox1.InnerListBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DSkin.Controls.DSkinButton dSkinButton1;
        private DSkin.Controls.DSkinButton dSkinButton2;
        private DSkin.Controls.DSkinLabel dSkinLabel1;
        private DSkin.Controls.DSkinLabel dSkinLabel2;
        private DSkin.Controls.DSkinLabel dSkinLabel3;
        private DSkin.Controls.DSkinLabel dSkinLabel4;
        private DSkin.Controls.DSkinLabel dSkinLabel5;
        private DSkin.Controls.DSkinLabel dSkinLabel6;
        private DSkin.Controls.DSkinButton dSkinButton3;
        private DSkin.Controls.DSkinComboBox skinComboBox1;
        private DSkin.Controls.DSkinLabel dSkinLabel7;
        private DSkin.Controls.DSkinButton dSkinButton4;
        private DSkin.Controls.DSkinLabel skinLabel1;
        private DSkin.Controls.DSkinTextBox dSkinTextBox1;
        private DSkin.Controls.DSkinTextBox dSkinTextBox2;
        private DSkin.Controls.DSkinTextBox dSkinTextBox3;
        private DSkin.Controls.DSkinTextBox dSkinTextBox4;
        private DSkin.Controls.DSkinTextBox dSkinTextBox6;
        private DSkin.Controls.DSkinButton dSkinButton5;
    }
}
