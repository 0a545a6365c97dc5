/*
 * Hosts the main window: four child forms stacked in pnl_content and switched from the left
 * navigation buttons, plus settings, login and user-centre dialogs, and opening a downloaded book
 * in a reader chosen by its type. The isLoaded flag passed by the caller decides startup: only
 * when it is true are the child forms created and the book store shown; when false, Shown reports
 * the failure and closes the window. Switching brings the chosen child to the front and recolours
 * the navigation buttons, and every navigation click except the store first refreshes that child's
 * data. ShowReader looks the book up in Global.nativeBookTable and picks an image, text or
 * external PDF reader.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DSkin.Controls;

namespace LANRETO
{
    /// <summary>
    /// 主窗体: 左侧导航, 右上设置/登录, 内容区依次承载书城、书架、下载中心、收藏书签
    /// </summary>
    public partial class FormMain : BaseDSkinForm
    {
        //启动数据是否加载成功
        private bool isLoaded;

        //子窗体(只创建一次)
        private FrmBookStore frmBookStore;
        private FormBookShelf frmBookShelf;
        private FormDownloadCenter frmDownloadCenter;
        private FormBookMark frmBookMark;

        //导航按钮颜色
        private Color navNormalColor = Color.FromArgb(48, 118, 188);
        /// <summary>
        /// The normal colour equals pnl_left's background, so only the selected button, drawn
        /// darker, stands out.
        /// </summary>
        private Color navSelectColor = Color.FromArgb(24, 84, 150);

        public FormMain(bool isLoaded)
        {
            this.isLoaded = isLoaded;
            InitializeComponent();
            // Child forms exist only after a successful load; the navigation handlers rely on
            // these fields being set.
            if (isLoaded)
            {
                initChildForms();
                SetLoginInfo();
                showChild(frmBookStore, btn_store);
            }
        }

        //创建内容区的子窗体
        private void initChildForms()
        {
            frmBookStore = new FrmBookStore();
            frmBookShelf = new FormBookShelf();
            frmDownloadCenter = new FormDownloadCenter();
            frmBookMark = new FormBookMark(this);
            // Each child becomes a borderless, non-top-level control filling the panel; all stay
            // visible and stacked, so the one shown depends only on z-order.
            foreach (Form child in new Form[] { frmBookStore, frmBookShelf, frmDownloadCenter, frmBookMark })
            {
                child.TopLevel = false;
                child.FormBorderStyle = FormBorderStyle.None;
                child.Dock = DockStyle.Fill;
                pnl_content.Controls.Add(child);
                child.Visible = true;
            }
        }

        //切换显示的子窗体
        private void showChild(Form child, DSkinButton navButton)
        {
            // BringToFront puts this child on top of the stack, covering the others.
            child.BringToFront();
            foreach (DSkinButton btn in new DSkinButton[] { btn_store, btn_shelf, btn_download, btn_bookmark })
            {
                // Only the button passed in gets the selected colour; every other one is reset.
                btn.BaseColor = btn == navButton ? navSelectColor : navNormalColor;
            }
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            if (!isLoaded)
            {
                // This runs in Shown, so the message appears after the window exists, and Close
                // then ends it.
                MessageBox.Show("数据加载失败,请重新启动程序", "提示");
                this.Close();
            }
        }

        //书城
        private void btn_store_Click(object sender, EventArgs e)
        {
            showChild(frmBookStore, btn_store);
        }

        //书架
        private void btn_shelf_Click(object sender, EventArgs e)
        {
            // The shelf is refreshed before it is brought forward, so it never shows stale data.
            frmBookShelf.refreshForm();
            showChild(frmBookShelf, btn_shelf);
        }

        //下载中心
        private void btn_download_Click(object sender, EventArgs e)
        {
            // loadData re-reads Global.downloadTable on each visit, on top of the live callback
            // updates.
            frmDownloadCenter.loadData();
            showChild(frmDownloadCenter, btn_download);
        }

        //收藏/书签
        private void btn_bookmark_Click(object sender, EventArgs e)
        {
            frmBookMark.Reload();
            showChild(frmBookMark, btn_bookmark);
        }

        //设置
        private void btn_setting_Click(object sender, EventArgs e)
        {
            // using disposes the settings dialog once its modal loop ends.
            using (FrmSetting frmSetting = new FrmSetting())
            {
                frmSetting.ShowDialog();
            }
        }

        //登录, 已登录时打开用户中心
        private void btn_login_Click(object sender, EventArgs e)
        {
            // The same button serves both roles: a logged-in user gets the user centre instead of
            // the login dialog.
            if (Global.isLogin)
            {
                showUserCenter(null);
                return;
            }
            using (FrmLogin frmLogin = new FrmLogin(1, this))
            {
                frmLogin.ShowDialog();
            }
        }

        /// <summary>
        /// 显示登录用户
        /// </summary>
        public void SetLoginInfo()
        {
            // The button caption shows the logged-in name, otherwise the login prompt.
            btn_login.Text = Global.isLogin ? Global.configModel.logname : "登录";
        }

        /// <summary>
        /// 用户中心: 显示登录保存的账号信息
        /// </summary>
        public void showUserCenter(object param)
        {
            // Type mapping: 1 or 2 gives the mobile platinum tier, 3 and above the diamond tier,
            // and anything else, such as 0 or a negative value, stays ordinary; for example typeid
            // 3 shows 钻石会员.
            string typeName = "普通会员";
            if (Global.configModel.typeid == 1 || Global.configModel.typeid == 2)
            {
                typeName = "白金会员(手机版)";
            }
            else if (Global.configModel.typeid >= 3)
            {
                typeName = "钻石会员";
            }
            Form frmUser = new Form();
            Label lbl_info = new Label();
            Button btn_close = new Button();
            lbl_info.Font = new Font("微软雅黑", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            lbl_info.Location = new Point(30, 20);
            lbl_info.Size = new Size(280, 150);
            lbl_info.Text = "用户名: " + Global.configModel.logname + "\r\n\r\n会员类型: " + typeName
                + "\r\n\r\n到期时间: " + Global.configModel.outofdate + "\r\n\r\n下载数量: " + Global.configModel.itemcount;
            btn_close.Location = new Point(125, 180);
            btn_close.Size = new Size(90, 28);
            btn_close.Text = "关闭";
            btn_close.Click += (s, ev) => frmUser.Close();
            frmUser.ClientSize = new Size(340, 230);
            frmUser.Controls.Add(lbl_info);
            frmUser.Controls.Add(btn_close);
            frmUser.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmUser.MaximizeBox = false;
            frmUser.MinimizeBox = false;
            frmUser.ShowIcon = false;
            frmUser.ShowInTaskbar = false;
            frmUser.StartPosition = FormStartPosition.CenterScreen;
            frmUser.Text = "用户中心";
            // ShowDialog blocks until the dialog closes; a modal form is not disposed by closing,
            // so it is disposed explicitly.
            frmUser.ShowDialog();
            frmUser.Dispose();
        }

        /// <summary>
        /// 按书籍类型打开阅读: 4 图片阅读, 0/3 文本阅读, 1/2 交给系统的PDF阅读器
        /// </summary>
        public void ShowReader(int bookId, int breifId)
        {
            // Only books recorded in Global.nativeBookTable can be opened; a missing row means the
            // local copy is gone.
            DataRow row = UtilsData.findDataRow(bookId, Global.nativeBookTable);
            if (row == null)
            {
                MessageBox.Show("书籍不存在,请重新下载", "提示");
                return;
            }
            // A typeid outside 0 to 4 matches no branch below, and nothing opens.
            int typeId = Utils.StrToInt(row["typeid"]);
            string name = row["name"].ToString();
            if (typeId == 4)
            {
                // Reader forms are modal and disposed by using when closed.
                using (FormReadImg formReadImg = new FormReadImg(bookId, name, breifId))
                {
                    formReadImg.ShowDialog();
                }
            }
            else if (typeId == 0 || typeId == 3)
            {
                using (FormReadTxt formReadTxt = new FormReadTxt(bookId, name, breifId))
                {
                    formReadTxt.ShowDialog();
                }
            }
            else if (typeId == 1 || typeId == 2)
            {
                //下载的PDF存为book.mct, 复制为book.pdf以便系统阅读器识别
                string bookDir = Utils.getBookDir(bookId);
                string mctPath = Path.Combine(bookDir, "book.mct");
                string pdfPath = Path.Combine(bookDir, "book.pdf");
                try
                {
                    if (!File.Exists(mctPath))
                    {
                        MessageBox.Show("书籍不存在,请重新下载", "提示");
                        return;
                    }
                    // The copy is made only when book.pdf is missing or book.mct has a later write
                    // time; for example a re-downloaded book.mct overwrites the older book.pdf,
                    // since overwrite is true.
                    if (!File.Exists(pdfPath) || File.GetLastWriteTime(mctPath) > File.GetLastWriteTime(pdfPath))
                    {
                        File.Copy(mctPath, pdfPath, true);
                    }
                    // Process.Start on a file path opens it with the system's associated
                    // application; any failure here or in the copy lands in the catch, which logs
                    // it and tells the user.
                    Process.Start(pdfPath);
                }
                catch (Exception ex)
                {
                    Utils.writeLog("FormMain", ex.ToString());
                    MessageBox.Show("无法打开PDF文件,请确认已安装PDF阅读器\r\n" + ex.Message, "提示");
                }
            }
        }
    }
}
