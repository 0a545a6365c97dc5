/*
 * Runs a login dialog. The password path validates the two text boxes, hashes the password and
 * hands asyncMethod_login and asyncMethodCallback_login to TaskTools together. The work method
 * sends a checklogin request and parses the XML reply. The callback either shows the server's
 * error or copies the userstatus attributes into Global.configModel, saves the config and finishes
 * through FormMain. WXLogin reuses the same pair of methods with parameters supplied by the
 * caller, while the other buttons open registration or a forgot-password page.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using DSkin.Forms;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LANRETO
{
    public class FrmLogin : BaseDSkinForm
    {
        private FormMain formMain;

        /// <summary>
        /// Passed in by the opener; the value 3 makes FinishLogin skip opening the user center.
        /// </summary>
        private int sourceForm;

        private IContainer components = null;

        private DSkinTextBox TxtUsername;

        private DSkinTextBox TxtPwd;

        private DSkinButton dSkinButton1;

        private DSkinButton dSkinButton2;

        private DSkinButton dSkinButton3;

        private DSkinPanel TxtUsernamePl;

        private DSkinPanel TxtPwdPl;

        private DSkinButton dSkinButton4;

        private DuiBaseControl duiBaseControl1;

        public FrmLogin(int source, FormMain frmMain)
        {
            this.InitializeComponent();
            this.formMain = frmMain;
            this.sourceForm = source;
        }

        /// <summary>
        /// Any exception here, including a reply that is not well-formed XML, is caught and
        /// returned as errStr with isSuccess left false, so the callback sees one result type on
        /// every outcome.
        /// </summary>
        private object asyncMethod_login(object paramO)
        {
            ParamObjectOut paramObjectOut = new ParamObjectOut();
            try
            {
                ParamObjectIn paramObjectIn = (ParamObjectIn)paramO;
                // The username is written to the shared config before the request, so it stays set
                // even when the login fails.
                Global.configModel.logname = paramObjectIn.p1;
                string paramStr = "&act=checklogin&logpwd=" + paramObjectIn.p2;
                paramStr = Utils.setParamData(paramStr);
                paramObjectOut.retStr = ServiceDataCore.getWebResponseDataStr(paramStr, -1);
                StringReader stringReader = new StringReader(paramObjectOut.retStr);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(stringReader);
                paramObjectOut.retXmlDoc = xmlDocument;
                paramObjectOut.isSuccess = true;
            }
            catch (Exception ex)
            {
                paramObjectOut.errStr = ex.Message;
            }
            return paramObjectOut;
        }

        private void asyncMethodCallback_login(object param0)
        {
            ParamObjectOut paramObjectOut = (ParamObjectOut)param0;
            // Hidden before any branch, so the loading overlay is removed on network failure,
            // server error and success alike.
            this.HideLoading();
            if (!paramObjectOut.isSuccess)
            {
                System.Windows.Forms.MessageBox.Show(paramObjectOut.errStr);
                return;
            }
            try
            {
                if (paramObjectOut.retXmlDoc.SelectSingleNode("root").SelectSingleNode("error") != null)
                {
                    System.Windows.Forms.MessageBox.Show(paramObjectOut.retXmlDoc.SelectSingleNode("root").SelectSingleNode("error").Attributes["result"].Value, "错误提示");
                }
                else
                {
                    XmlNode xmlNode = paramObjectOut.retXmlDoc.SelectSingleNode("root").SelectSingleNode("userstatus");
                    // logpwd is overwritten with the server token, so after a login the config
                    // holds the token rather than the MD5 hash that was sent.
                    Global.configModel.logpwd = xmlNode.Attributes["token"].Value;
                    Global.configModel.typeid = Utils.StrToInt(xmlNode.Attributes["vipmode"].Value);
                    Global.configModel.outofdate = xmlNode.Attributes["outofdate"].Value;
                    Global.configModel.itemcount = Utils.StrToInt(xmlNode.Attributes["itemcount"].Value);
                    // Set only after all four attributes are read, so a missing attribute throws
                    // first and leaves isLogin unchanged, though earlier fields may already be
                    // written.
                    Global.isLogin = true;
                    UtilsData.updateConfig();
                    this.FinishLogin();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        public void FinishLogin()
        {
            this.formMain.SetLoginInfo();
            // Any source other than 3 also opens the user center before this dialog closes.
            if (this.sourceForm != 3)
            {
                this.formMain.showUserCenter(null);
            }
            base.Close();
        }

        private void dSkinButton3_Click(object sender, EventArgs e)
        {
            string username = this.TxtUsername.Text;
            string password = this.TxtPwd.Text;
            // Only empty strings are rejected; a value of spaces passes on to the request.
            if (username.Length == 0 || password.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("用户名或密码不能为空", "操作提示");
                return;
            }
            this.ShowLoading(false);
            ParamObjectIn paramObjectIn = new ParamObjectIn();
            paramObjectIn.p1 = username;
            // Only the MD5 of the password enters ParamObjectIn, becoming logpwd in the request.
            paramObjectIn.p2 = Utils.MD5(password);
            TaskTools taskTools = new TaskTools();
            taskTools.Run(this, paramObjectIn, new Func<object, object>(this.asyncMethod_login), new Action<object>(this.asyncMethodCallback_login));
        }

        /// <summary>
        /// Unlike the button path, this does no empty check, no hashing and no ShowLoading; p1 and
        /// p2 are used as given, and the callback still calls HideLoading.
        /// </summary>
        public void WXLogin(ParamObjectIn param0)
        {
            TaskTools taskTools = new TaskTools();
            taskTools.Run(this, param0, new Func<object, object>(this.asyncMethod_login), new Action<object>(this.asyncMethodCallback_login));
        }

        private void dSkinButton4_Click(object sender, EventArgs e)
        {
            // Both the WeChat and registration dialogs receive this form and are shown modally,
            // blocking it until they close.
            FormWXLogin formWXLogin = new FormWXLogin(this, 1);
            formWXLogin.ShowDialog();
        }

        private void dSkinButton2_Click(object sender, EventArgs e)
        {
            FrmReg frmReg = new FrmReg(this, 1);
            frmReg.ShowDialog();
        }

        private void dSkinButton1_Click(object sender, EventArgs e)
        {
            Process.Start(ServiceDataCore.server_domain + "/?act=forgot");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) at the end moves that control to the front, so the last call
        /// leaves the inherited opalayer frontmost above every control added here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmLogin));
            this.dSkinButton4 = new DSkinButton();
            this.duiBaseControl1 = new DuiBaseControl();
            this.TxtPwdPl = new DSkinPanel();
            this.TxtPwd = new DSkinTextBox();
            this.TxtUsernamePl = new DSkinPanel();
            this.TxtUsername = new DSkinTextBox();
            this.dSkinButton3 = new DSkinButton();
            this.dSkinButton2 = new DSkinButton();
            this.dSkinButton1 = new DSkinButton();
            this.TxtPwdPl.SuspendLayout();
            this.TxtUsernamePl.SuspendLayout();
            base.SuspendLayout();
            this.dSkinButton4.AdaptImage = true;
            this.dSkinButton4.BackgroundImageLayout = ImageLayout.None;
            this.dSkinButton4.BaseColor = Color.Teal;
            this.dSkinButton4.ButtonBorderColor = Color.DarkSeaGreen;
            this.dSkinButton4.ButtonBorderWidth = 1;
            this.dSkinButton4.Cursor = Cursors.Default;
            this.dSkinButton4.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton4.DUIControls.Add(this.duiBaseControl1);
            this.dSkinButton4.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.dSkinButton4.ForeColor = Color.White;
            this.dSkinButton4.HoverColor = Color.MediumSeaGreen;
            this.dSkinButton4.HoverImage = null;
            this.dSkinButton4.IsPureColor = false;
            this.dSkinButton4.Location = new Point(115, 280);
            this.dSkinButton4.Name = "dSkinButton4";
            this.dSkinButton4.NormalImage = null;
            this.dSkinButton4.PressColor = Color.Empty;
            this.dSkinButton4.PressedImage = null;
            this.dSkinButton4.Radius = 10;
            this.dSkinButton4.ShowButtonBorder = true;
            this.dSkinButton4.Size = new Size(194, 30);
            this.dSkinButton4.TabIndex = 11;
            this.dSkinButton4.Text = "微信扫码登录";
            this.dSkinButton4.TextAlign = ContentAlignment.MiddleCenter;
            this.dSkinButton4.TextPadding = 0;
            this.dSkinButton4.Click += new EventHandler(this.dSkinButton4_Click);
            this.duiBaseControl1.AutoSize = false;
            this.duiBaseControl1.BackgroundImage = (Image)componentResourceManager.GetObject("duiBaseControl1.BackgroundImage");
            this.duiBaseControl1.BackgroundImageLayout = ImageLayout.Center;
            this.duiBaseControl1.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.duiBaseControl1.Location = new Point(30, 0);
            this.duiBaseControl1.Name = "duiBaseControl1";
            this.duiBaseControl1.Size = new Size(30, 30);
            this.TxtPwdPl.BackColor = Color.Transparent;
            this.TxtPwdPl.BackgroundImage = (Image)componentResourceManager.GetObject("TxtPwdPl.BackgroundImage");
            this.TxtPwdPl.BackgroundImageLayout = ImageLayout.None;
            this.TxtPwdPl.Controls.Add(this.TxtPwd);
            this.TxtPwdPl.Location = new Point(114, 187);
            this.TxtPwdPl.Name = "TxtPwdPl";
            this.TxtPwdPl.RightBottom = null;
            this.TxtPwdPl.Size = new Size(195, 31);
            this.TxtPwdPl.TabIndex = 10;
            this.TxtPwd.BackgroundImageLayout = ImageLayout.None;
            this.TxtPwd.BitmapCache = false;
            this.TxtPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TxtPwd.Font = new Font("微软雅黑", 10f);
            this.TxtPwd.Location = new Point(4, 6);
            this.TxtPwd.Name = "TxtPwd";
            this.TxtPwd.PasswordChar = '●';
            this.TxtPwd.Size = new Size(186, 18);
            this.TxtPwd.TabIndex = 0;
            this.TxtPwd.TransparencyKey = Color.White;
            this.TxtPwd.WaterFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TxtPwd.WaterText = "密码";
            this.TxtPwd.WaterTextOffset = new Point(0, 2);
            this.TxtUsernamePl.BackColor = Color.Transparent;
            this.TxtUsernamePl.BackgroundImage = (Image)componentResourceManager.GetObject("TxtUsernamePl.BackgroundImage");
            this.TxtUsernamePl.BackgroundImageLayout = ImageLayout.None;
            this.TxtUsernamePl.Controls.Add(this.TxtUsername);
            this.TxtUsernamePl.Location = new Point(114, 157);
            this.TxtUsernamePl.Name = "TxtUsernamePl";
            this.TxtUsernamePl.RightBottom = null;
            this.TxtUsernamePl.Size = new Size(195, 31);
            this.TxtUsernamePl.TabIndex = 9;
            this.TxtUsername.BackgroundImageLayout = ImageLayout.None;
            this.TxtUsername.BitmapCache = false;
            this.TxtUsername.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TxtUsername.Font = new Font("微软雅黑", 10f);
            this.TxtUsername.Location = new Point(4, 6);
            this.TxtUsername.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.TxtUsername.Name = "TxtUsername";
            this.TxtUsername.Size = new Size(186, 18);
            this.TxtUsername.TabIndex = 0;
            this.TxtUsername.TransparencyKey = Color.White;
            this.TxtUsername.WaterFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TxtUsername.WaterText = "用户名";
            this.TxtUsername.WaterTextOffset = new Point(0, 2);
            this.dSkinButton3.AdaptImage = true;
            this.dSkinButton3.BackgroundImageLayout = ImageLayout.None;
            this.dSkinButton3.BaseColor = Color.FromArgb(133, 186, 233);
            this.dSkinButton3.ButtonBorderColor = Color.Gray;
            this.dSkinButton3.ButtonBorderWidth = 1;
            this.dSkinButton3.Cursor = Cursors.Default;
            this.dSkinButton3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton3.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.dSkinButton3.ForeColor = Color.White;
            this.dSkinButton3.HoverColor = Color.Empty;
            this.dSkinButton3.HoverImage = null;
            this.dSkinButton3.IsPureColor = false;
            this.dSkinButton3.Location = new Point(114, 235);
            this.dSkinButton3.Name = "dSkinButton3";
            this.dSkinButton3.NormalImage = (Image)componentResourceManager.GetObject("dSkinButton3.NormalImage");
            this.dSkinButton3.PressColor = Color.Empty;
            this.dSkinButton3.PressedImage = null;
            this.dSkinButton3.Radius = 10;
            this.dSkinButton3.ShowButtonBorder = true;
            this.dSkinButton3.Size = new Size(194, 30);
            this.dSkinButton3.TabIndex = 6;
            this.dSkinButton3.Text = "登      录";
            this.dSkinButton3.TextAlign = ContentAlignment.MiddleCenter;
            this.dSkinButton3.TextPadding = 0;
            this.dSkinButton3.Click += new EventHandler(this.dSkinButton3_Click);
            this.dSkinButton2.AdaptImage = true;
            this.dSkinButton2.BackgroundImageLayout = ImageLayout.None;
            this.dSkinButton2.BaseColor = Color.FromArgb(133, 186, 233);
            this.dSkinButton2.ButtonBorderColor = Color.Gray;
            this.dSkinButton2.ButtonBorderWidth = 1;
            this.dSkinButton2.Cursor = Cursors.Hand;
            this.dSkinButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton2.HoverColor = Color.Empty;
            this.dSkinButton2.HoverImage = null;
            this.dSkinButton2.IsPureColor = false;
            this.dSkinButton2.Location = new Point(327, 167);
            this.dSkinButton2.Name = "dSkinButton2";
            this.dSkinButton2.NormalImage = (Image)componentResourceManager.GetObject("dSkinButton2.NormalImage");
            this.dSkinButton2.PressColor = Color.Empty;
            this.dSkinButton2.PressedImage = null;
            this.dSkinButton2.Radius = 10;
            this.dSkinButton2.ShowButtonBorder = true;
            this.dSkinButton2.Size = new Size(48, 11);
            this.dSkinButton2.TabIndex = 5;
            this.dSkinButton2.TextAlign = ContentAlignment.MiddleCenter;
            this.dSkinButton2.TextPadding = 0;
            this.dSkinButton2.Click += new EventHandler(this.dSkinButton2_Click);
            this.dSkinButton1.AdaptImage = true;
            this.dSkinButton1.BackgroundImageLayout = ImageLayout.None;
            this.dSkinButton1.BaseColor = Color.FromArgb(133, 186, 233);
            this.dSkinButton1.ButtonBorderColor = Color.Gray;
            this.dSkinButton1.ButtonBorderWidth = 1;
            this.dSkinButton1.Cursor = Cursors.Hand;
            this.dSkinButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dSkinButton1.HoverColor = Color.Empty;
            this.dSkinButton1.HoverImage = null;
            this.dSkinButton1.IsPureColor = false;
            this.dSkinButton1.Location = new Point(327, 201);
            this.dSkinButton1.Name = "dSkinButton1";
            this.dSkinButton1.NormalImage = (Image)componentResourceManager.GetObject("dSkinButton1.NormalImage");
            this.dSkinButton1.PressColor = Color.Empty;
            this.dSkinButton1.PressedImage = null;
            this.dSkinButton1.Radius = 10;
            this.dSkinButton1.ShowButtonBorder = true;
            this.dSkinButton1.Size = new Size(48, 11);
            this.dSkinButton1.TabIndex = 4;
            this.dSkinButton1.TextAlign = ContentAlignment.MiddleCenter;
            this.dSkinButton1.TextPadding = 0;
            this.dSkinButton1.Click += new EventHandler(this.dSkinButton1_Click);
            base.AnimationType = AnimationTypes.MixFormIn;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(235, 242, 249);
            this.BackgroundImage = (Image)componentResourceManager.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            base.CanResize = false;
            base.ClientSize = new Size(430, 342);
            base.CloseBox.HoverImage = (Image)componentResourceManager.GetObject("FrmLogin.CloseBox.HoverImage");
            base.CloseBox.NormalImage = (Image)componentResourceManager.GetObject("FrmLogin.CloseBox.NormalImage");
            base.CloseBox.PressImage = (Image)componentResourceManager.GetObject("FrmLogin.CloseBox.PressImage");
            base.CloseBox.Size = new Size(30, 27);
            base.Controls.Add(this.dSkinButton4);
            base.Controls.Add(this.TxtPwdPl);
            base.Controls.Add(this.TxtUsernamePl);
            base.Controls.Add(this.dSkinButton3);
            base.Controls.Add(this.dSkinButton2);
            base.Controls.Add(this.dSkinButton1);
            base.DoubleClickMaximized = false;
            base.DrawIcon = false;
            base.EnableAnimation = false;
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.MoveMode = MoveModes.OnlyForm;
            base.Name = "FrmLogin";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.ShowShadow = true;
            this.Text = "用户登录";
            base.Controls.SetChildIndex(this.dSkinButton1, 0);
            base.Controls.SetChildIndex(this.dSkinButton2, 0);
            base.Controls.SetChildIndex(this.dSkinButton3, 0);
            base.Controls.SetChildIndex(this.TxtUsernamePl, 0);
            base.Controls.SetChildIndex(this.TxtPwdPl, 0);
            base.Controls.SetChildIndex(this.dSkinButton4, 0);
            base.Controls.SetChildIndex(this.opalayer, 0);
            this.TxtPwdPl.ResumeLayout(false);
            this.TxtPwdPl.PerformLayout();
            this.TxtUsernamePl.ResumeLayout(false);
            this.TxtUsernamePl.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
