/*
 * Shows a QR code for scan-based login and polls the server until the scan is confirmed. When the
 * form is shown, a task fetches a ticket and QR image. Its callback displays the image and starts
 * a 2000 ms timer. Each tick sends a wxcheck request with that ticket, and the isChecking flag
 * keeps only one request outstanding at a time. A reply with state "1" hands logname and
 * credential to the login form's WXLogin and closes this form. Any failure stops polling and puts
 * the message in the tip label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace LANRETO
{
    /// <summary>
    /// 扫码登录: 取票据显示二维码, 每2秒查询一次, 确认后通过登录窗体登录
    /// </summary>
    public class FormWXLogin : BaseDSkinForm
    {
        /// <summary>
        /// Login form that receives the confirmed logname and credential and performs the actual
        /// login.
        /// </summary>
        private FrmLogin frmLogin;

        private int sourceForm;

        //票据
        private string ticket = "";

        //二维码图片
        private Image qrImage = null;

        //查询进行中
        private bool isChecking = false;

        private IContainer components = null;

        private DSkin.Controls.DSkinLabel lbl_tips;

        private PictureBox pic_qrcode;

        private Timer timer_check;

        public FormWXLogin(FrmLogin frmLogin, int source)
        {
            this.InitializeComponent();
            this.frmLogin = frmLogin;
            this.sourceForm = source;
        }

        //发送请求并解析XML, 出错时errStr为错误信息
        private ParamObjectOut getXmlData(string query)
        {
            ParamObjectOut paramObjectOut = new ParamObjectOut();
            try
            {
                // Any network, XML or attribute failure below lands in the catch, which leaves
                // isSuccess false and errStr set to the exception message.
                paramObjectOut.retStr = ServiceDataCore.getWebResponseDataStr(Utils.setParamData(query), -1);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(new StringReader(paramObjectOut.retStr));
                paramObjectOut.retXmlDoc = xmlDocument;
                // A root/error element marks a server-side failure. Its result attribute becomes
                // errStr and isSuccess stays false, although retStr and retXmlDoc are still
                // filled.
                XmlNode errorNode = xmlDocument.SelectSingleNode("root/error");
                if (errorNode != null)
                {
                    paramObjectOut.errStr = errorNode.Attributes["result"].Value;
                }
                else
                {
                    paramObjectOut.isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                paramObjectOut.errStr = ex.Message;
            }
            return paramObjectOut;
        }

        private void FormWXLogin_Shown(object sender, EventArgs e)
        {
            TaskTools taskTools = new TaskTools();
            // No argument is needed, because the query string is fixed inside asyncMethod_ticket.
            taskTools.Run(this, null, new Func<object, object>(this.asyncMethod_ticket), new Action<object>(this.asyncMethodCallback_ticket));
        }

        //后台线程取票据和二维码图片
        private object asyncMethod_ticket(object paramO)
        {
            ParamObjectOut paramObjectOut = getXmlData("&act=wxticket");
            if (paramObjectOut.isSuccess)
            {
                try
                {
                    XmlNode root = paramObjectOut.retXmlDoc.SelectSingleNode("root");
                    // A missing ticket or qrcode attribute throws here. The catch turns that into
                    // an ordinary failure whose message the callback shows.
                    this.ticket = root.Attributes["ticket"].Value;
                    using (WebClient webClient = new WebClient())
                    {
                        // The image is stored in a field rather than set on the PictureBox here;
                        // the callback assigns it.
                        this.qrImage = Image.FromStream(new MemoryStream(webClient.DownloadData(root.Attributes["qrcode"].Value)));
                    }
                }
                catch (Exception ex)
                {
                    paramObjectOut.isSuccess = false;
                    paramObjectOut.errStr = ex.Message;
                }
            }
            return paramObjectOut;
        }

        //回调主线程: 显示二维码并开始轮询
        private void asyncMethodCallback_ticket(object param0)
        {
            ParamObjectOut paramObjectOut = (ParamObjectOut)param0;
            // On failure the timer is never started, so no polling happens and the form just shows
            // the error text.
            if (!paramObjectOut.isSuccess)
            {
                this.lbl_tips.Text = paramObjectOut.errStr;
                return;
            }
            this.pic_qrcode.Image = this.qrImage;
            this.timer_check.Start();
        }

        //每2秒查询一次扫码结果
        private void timer_check_Tick(object sender, EventArgs e)
        {
            // If a tick fires while a request is outstanding, it is skipped. For example, a
            // 5-second response skips the two ticks that fall inside it.
            if (this.isChecking)
            {
                return;
            }
            this.isChecking = true;
            TaskTools taskTools = new TaskTools();
            // The ticket is escaped so that characters such as & or = cannot break the query
            // string.
            taskTools.Run(this, "&act=wxcheck&ticket=" + Uri.EscapeDataString(this.ticket), new Func<object, object>(this.asyncMethod_check), new Action<object>(this.asyncMethodCallback_check));
        }

        private object asyncMethod_check(object paramO)
        {
            return getXmlData((string)paramO);
        }

        private void asyncMethodCallback_check(object param0)
        {
            // The flag is cleared first, so the next tick can poll even when this callback returns
            // early.
            this.isChecking = false;
            ParamObjectOut paramObjectOut = (ParamObjectOut)param0;
            // If the timer was already stopped, because the form closed or the login was already
            // confirmed, a late response is ignored.
            if (!this.timer_check.Enabled)
            {
                return;
            }
            if (!paramObjectOut.isSuccess)
            {
                // A failed poll, whether a transport error or a server error element, ends polling
                // for good. A new ticket would need the form to be shown again.
                this.timer_check.Stop();
                this.lbl_tips.Text = paramObjectOut.errStr;
                return;
            }
            XmlNode root = paramObjectOut.retXmlDoc.SelectSingleNode("root");
            // A missing state attribute, or any value other than "1", means not yet confirmed, so
            // polling continues on the next tick.
            if (root.Attributes["state"] != null && root.Attributes["state"].Value == "1")
            {
                //已确认, 交给登录窗体登录
                this.timer_check.Stop();
                ParamObjectIn paramObjectIn = new ParamObjectIn();
                // A missing logname or credential attribute throws here, after the timer has
                // already been stopped.
                paramObjectIn.p1 = root.Attributes["logname"].Value;
                paramObjectIn.p2 = root.Attributes["credential"].Value;
                this.frmLogin.WXLogin(paramObjectIn);
                this.Close();
            }
        }

        private void FormWXLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops ticks from starting new requests once the form is gone.
            this.timer_check.Stop();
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
            this.components = new System.ComponentModel.Container();
            this.lbl_tips = new DSkin.Controls.DSkinLabel();
            this.pic_qrcode = new System.Windows.Forms.PictureBox();
            this.timer_check = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pic_qrcode)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_tips
            // 
            this.lbl_tips.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lbl_tips.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_tips.Location = new System.Drawing.Point(100, 40);
            this.lbl_tips.Name = "lbl_tips";
            this.lbl_tips.Size = new System.Drawing.Size(220, 22);
            this.lbl_tips.TabIndex = 0;
            this.lbl_tips.Text = "请使用微信扫码登录";
            // 
            // pic_qrcode
            // 
            this.pic_qrcode.BackColor = System.Drawing.Color.White;
            this.pic_qrcode.Location = new System.Drawing.Point(70, 75);
            this.pic_qrcode.Name = "pic_qrcode";
            this.pic_qrcode.Size = new System.Drawing.Size(200, 200);
            this.pic_qrcode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_qrcode.TabIndex = 1;
            this.pic_qrcode.TabStop = false;
            // 
            // timer_check
            // 
            this.timer_check.Interval = 2000;
            this.timer_check.Tick += new System.EventHandler(this.timer_check_Tick);
            // 
            // FormWXLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(340, 310);
            this.Controls.Add(this.lbl_tips);
            this.Controls.Add(this.pic_qrcode);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MoveMode = DSkin.Forms.MoveModes.Title;
            this.Name = "FormWXLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "扫码登录";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWXLogin_FormClosed);
            this.Shown += new System.EventHandler(this.FormWXLogin_Shown);
            this.Controls.SetChildIndex(this.lbl_tips, 0);
            this.Controls.SetChildIndex(this.pic_qrcode, 0);
            this.Controls.SetChildIndex(this.opalayer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_qrcode)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
