/*
 * Registers a new account and then logs the new user in. The click handler checks that the three
 * fields are non-empty and that both passwords match. It then MD5-hashes the password, shows the
 * loading overlay and runs the register request as a task. The callback hides the overlay and
 * reports either an exception message or the server's error result. On success it calls the login
 * form's WXLogin with the name and hashed password and closes this form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LANRETO
{
    /// <summary>
    /// 用户注册, 成功后通过登录窗体登录新用户
    /// </summary>
    public class FrmReg : BaseDSkinForm
    {
        private FrmLogin frmLogin;

        private int sourceForm;

        private IContainer components = null;

        private DSkin.Controls.DSkinLabel lbl_name;

        private DSkin.Controls.DSkinLabel lbl_pwd;

        private DSkin.Controls.DSkinLabel lbl_pwd2;

        private DSkin.Controls.DSkinTextBox TxtUsername;

        private DSkin.Controls.DSkinTextBox TxtPwd;

        private DSkin.Controls.DSkinTextBox TxtPwd2;

        private DSkin.Controls.DSkinButton btn_reg;

        public FrmReg(FrmLogin frmLogin, int source)
        {
            this.InitializeComponent();
            this.frmLogin = frmLogin;
            this.sourceForm = source;
        }

        //注册
        private void btn_reg_Click(object sender, EventArgs e)
        {
            string name = this.TxtUsername.Text;
            string pwd = this.TxtPwd.Text;
            string pwd2 = this.TxtPwd2.Text;
            // Only Length is checked, so a value made only of spaces passes validation.
            if (name.Length == 0 || pwd.Length == 0 || pwd2.Length == 0)
            {
                MessageBox.Show("用户名或密码不能为空", "操作提示");
                return;
            }
            // An exact ordinal comparison: "Abc" and "abc" count as different passwords.
            if (pwd != pwd2)
            {
                MessageBox.Show("两次输入的密码不一致", "操作提示");
                return;
            }
            // Every path through the callback calls HideLoading, so the overlay is always removed
            // once the request finishes.
            this.ShowLoading(false);
            ParamObjectIn paramObjectIn = new ParamObjectIn();
            paramObjectIn.p1 = name;
            // Only the hashed password is carried to the request, in p2.
            paramObjectIn.p2 = Utils.MD5(pwd);
            TaskTools taskTools = new TaskTools();
            taskTools.Run(this, paramObjectIn, new Func<object, object>(this.asyncMethod_reg), new Action<object>(this.asyncMethodCallback_reg));
        }

        //后台线程注册
        private object asyncMethod_reg(object paramO)
        {
            ParamObjectOut paramObjectOut = new ParamObjectOut();
            try
            {
                ParamObjectIn paramObjectIn = (ParamObjectIn)paramO;
                // The name is escaped so that characters such as & or = cannot break the query
                // string.
                string paramStr = "&act=register&regname=" + Uri.EscapeDataString(paramObjectIn.p1) + "&regpwd=" + paramObjectIn.p2;
                paramStr = Utils.setParamData(paramStr);
                paramObjectOut.retStr = ServiceDataCore.getWebResponseDataStr(paramStr, -1);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(new StringReader(paramObjectOut.retStr));
                paramObjectOut.retXmlDoc = xmlDocument;
                // Here success means only that the response parsed as XML. A server-side error
                // element is detected later, in the callback.
                paramObjectOut.isSuccess = true;
            }
            catch (Exception ex)
            {
                paramObjectOut.errStr = ex.Message;
            }
            return paramObjectOut;
        }

        //回调主线程
        private void asyncMethodCallback_reg(object param0)
        {
            ParamObjectOut paramObjectOut = (ParamObjectOut)param0;
            this.HideLoading();
            if (!paramObjectOut.isSuccess)
            {
                MessageBox.Show(paramObjectOut.errStr, "错误提示");
                return;
            }
            // On a server error the form stays open, so the user can change the input and try
            // again.
            XmlNode errorNode = paramObjectOut.retXmlDoc.SelectSingleNode("root/error");
            if (errorNode != null)
            {
                MessageBox.Show(errorNode.Attributes["result"].Value, "错误提示");
                return;
            }
            //注册成功, 登录新用户
            ParamObjectIn paramObjectIn = new ParamObjectIn();
            // The login values are read again from the text boxes, not taken from the submitted
            // ParamObjectIn.
            paramObjectIn.p1 = this.TxtUsername.Text;
            paramObjectIn.p2 = Utils.MD5(this.TxtPwd.Text);
            // This is the same WXLogin entry point the scan form uses, with p2 holding the MD5
            // hash of the password.
            this.frmLogin.WXLogin(paramObjectIn);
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
            this.lbl_name = new DSkin.Controls.DSkinLabel();
            this.lbl_pwd = new DSkin.Controls.DSkinLabel();
            this.lbl_pwd2 = new DSkin.Controls.DSkinLabel();
            this.TxtUsername = new DSkin.Controls.DSkinTextBox();
            this.TxtPwd = new DSkin.Controls.DSkinTextBox();
            this.TxtPwd2 = new DSkin.Controls.DSkinTextBox();
            this.btn_reg = new DSkin.Controls.DSkinButton();
            this.SuspendLayout();
            // 
            // lbl_name
            // 
            this.lbl_name.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_name.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_name.Location = new System.Drawing.Point(60, 72);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(60, 18);
            this.lbl_name.TabIndex = 0;
            this.lbl_name.Text = "用户名:";
            // 
            // lbl_pwd
            // 
            this.lbl_pwd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_pwd.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_pwd.Location = new System.Drawing.Point(60, 117);
            this.lbl_pwd.Name = "lbl_pwd";
            this.lbl_pwd.Size = new System.Drawing.Size(60, 18);
            this.lbl_pwd.TabIndex = 1;
            this.lbl_pwd.Text = "密码:";
            // 
            // lbl_pwd2
            // 
            this.lbl_pwd2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_pwd2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_pwd2.Location = new System.Drawing.Point(60, 162);
            this.lbl_pwd2.Name = "lbl_pwd2";
            this.lbl_pwd2.Size = new System.Drawing.Size(60, 18);
            this.lbl_pwd2.TabIndex = 2;
            this.lbl_pwd2.Text = "确认密码:";
            // 
            // TxtUsername
            // 
            this.TxtUsername.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TxtUsername.BitmapCache = false;
            this.TxtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtUsername.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TxtUsername.Location = new System.Drawing.Point(130, 68);
            this.TxtUsername.Name = "TxtUsername";
            this.TxtUsername.Size = new System.Drawing.Size(200, 25);
            this.TxtUsername.TabIndex = 3;
            this.TxtUsername.TransparencyKey = System.Drawing.Color.White;
            this.TxtUsername.WaterFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TxtUsername.WaterText = "用户名";
            this.TxtUsername.WaterTextOffset = new System.Drawing.Point(0, 2);
            // 
            // TxtPwd
            // 
            this.TxtPwd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TxtPwd.BitmapCache = false;
            this.TxtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtPwd.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TxtPwd.Location = new System.Drawing.Point(130, 113);
            this.TxtPwd.Name = "TxtPwd";
            this.TxtPwd.PasswordChar = '●';
            this.TxtPwd.Size = new System.Drawing.Size(200, 25);
            this.TxtPwd.TabIndex = 4;
            this.TxtPwd.TransparencyKey = System.Drawing.Color.White;
            this.TxtPwd.WaterFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TxtPwd.WaterText = "密码";
            this.TxtPwd.WaterTextOffset = new System.Drawing.Point(0, 2);
            // 
            // TxtPwd2
            // 
            this.TxtPwd2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TxtPwd2.BitmapCache = false;
            this.TxtPwd2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtPwd2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.TxtPwd2.Location = new System.Drawing.Point(130, 158);
            this.TxtPwd2.Name = "TxtPwd2";
            this.TxtPwd2.PasswordChar = '●';
            this.TxtPwd2.Size = new System.Drawing.Size(200, 25);
            this.TxtPwd2.TabIndex = 5;
            this.TxtPwd2.TransparencyKey = System.Drawing.Color.White;
            this.TxtPwd2.WaterFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TxtPwd2.WaterText = "确认密码";
            this.TxtPwd2.WaterTextOffset = new System.Drawing.Point(0, 2);
            // 
            // btn_reg
            // 
            this.btn_reg.AdaptImage = true;
            this.btn_reg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_reg.BaseColor = System.Drawing.Color.White;
            this.btn_reg.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_reg.ButtonBorderWidth = 1;
            this.btn_reg.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_reg.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_reg.HoverColor = System.Drawing.Color.WhiteSmoke;
            this.btn_reg.HoverImage = null;
            this.btn_reg.IsPureColor = true;
            this.btn_reg.Location = new System.Drawing.Point(172, 220);
            this.btn_reg.Name = "btn_reg";
            this.btn_reg.NormalImage = null;
            this.btn_reg.PressColor = System.Drawing.Color.LightGray;
            this.btn_reg.PressedImage = null;
            this.btn_reg.Radius = 4;
            this.btn_reg.ShowButtonBorder = true;
            this.btn_reg.Size = new System.Drawing.Size(85, 25);
            this.btn_reg.TabIndex = 6;
            this.btn_reg.Text = "注册";
            this.btn_reg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_reg.TextPadding = 0;
            this.btn_reg.Click += new System.EventHandler(this.btn_reg_Click);
            // 
            // FrmReg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(430, 300);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.lbl_pwd);
            this.Controls.Add(this.lbl_pwd2);
            this.Controls.Add(this.TxtUsername);
            this.Controls.Add(this.TxtPwd);
            this.Controls.Add(this.TxtPwd2);
            this.Controls.Add(this.btn_reg);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MoveMode = DSkin.Forms.MoveModes.Title;
            this.Name = "FrmReg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户注册";
            this.Controls.SetChildIndex(this.lbl_name, 0);
            this.Controls.SetChildIndex(this.lbl_pwd, 0);
            this.Controls.SetChildIndex(this.lbl_pwd2, 0);
            this.Controls.SetChildIndex(this.TxtUsername, 0);
            this.Controls.SetChildIndex(this.TxtPwd, 0);
            this.Controls.SetChildIndex(this.TxtPwd2, 0);
            this.Controls.SetChildIndex(this.btn_reg, 0);
            this.Controls.SetChildIndex(this.opalayer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
