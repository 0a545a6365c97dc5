/*
 * Lets the user edit the proxy mode and the book storage folder kept in Global.configModel.
 * FrmSetting_Shown loads the saved values into the controls, and the combo box index decides which
 * proxy text boxes are enabled and what they show. The test button copies the fields into a
 * ParamObject and passes it to TaskTools together with getNetwork, which fetches network.txt from
 * ServiceDataCore.server_domain through the chosen proxy, and getNetworkCallback, which reports
 * the result. The save button stores the proxy fields, calls UtilsData.updateConfig, and then
 * moves the BookFile tree to the new folder, but only when no download has state 2.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DSkin.DirectUI;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Windows.Forms;

namespace LANRETO
{
    public partial class FrmSetting : BaseDSkinForm
    {
        /// <summary>
        /// Carries a snapshot of the form's proxy fields to getNetwork, so the request reads copied
        /// strings and never the text boxes themselves.
        /// </summary>
        public class ParamObject
        {
            /// <summary>
            /// Filled in dSkinButton3_Click in this order: p1 from dSkinTextBox1 (host), p2 from
            /// dSkinTextBox2 (port text), p3 from dSkinTextBox3 (user name), p4 from dSkinTextBox4
            /// (password).
            /// </summary>
            public string p1, p2, p3, p4;
            /// <summary>
            /// The combo box index, which getNetwork uses to pick the proxy mode: 1 builds a
            /// WebProxy, 2 uses the system proxy, and any other value leaves the request's default
            /// in place.
            /// </summary>
            public int p5;
        }

        public FrmSetting()
        {
            InitializeComponent();
            // The order of these items sets the indices 0, 1 and 2 that proxy_use_type stores and
            // that the switch in skinComboBox1_SelectedIndexChanged and getNetwork test, so
            // reordering them changes the meaning of saved configs.
            addComboboxItem("不使用代理");
            addComboboxItem("HTTP代理");
            addComboboxItem("使用浏览器设置");

        }
        private void addComboboxItem(string paramItemName)
        {
            var item = new DuiLabel();
            item.Text = paramItemName;
            item.Font = new System.Drawing.Font("微软雅黑", 9F);
            item.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            item.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The background starts at the combo's BaseColor, and DuiLabelMouseLeave restores that
            // same color after the hover color from DuiLabelMouseEnter.
            item.BackColor = skinComboBox1.BaseColor;

            item.MouseEnter += DuiLabelMouseEnter;
            item.MouseLeave += DuiLabelMouseLeave;

            // Sized from the combo box, so this must run after InitializeComponent has set
            // skinComboBox1's size (121x22, giving items of 118x20).
            item.Size = new System.Drawing.Size(skinComboBox1.Width - 3, skinComboBox1.Height - 2);
            skinComboBox1.Items.Add(item);
        }
        // DuiLabel的鼠标Enter事件
        private void DuiLabelMouseEnter(Object sender, EventArgs e)
        {
            ((DuiLabel)sender).BackColor = System.Drawing.Color.DarkCyan;
        }
        // DuiLabel的鼠标Leave事件
        private void DuiLabelMouseLeave(Object sender, EventArgs e)
        {
            ((DuiLabel)sender).BackColor = skinComboBox1.BaseColor;
        }

        private void FrmSetting_Load(object sender, EventArgs e)
        {


        }

        private void FrmSetting_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void dSkinButton2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmSetting_Shown(object sender, EventArgs e)
        {
            // Assigning the saved index here is what fills or clears the proxy boxes, by way of
            // skinComboBox1_SelectedIndexChanged when the combo raises that event.
            this.skinComboBox1.SelectedIndex = Global.configModel.proxy_use_type;
            dSkinTextBox6.Text = Global.configModel.file_path;
        }

        private void skinComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
          
            // Indices 0 and 2 disable and empty all four proxy boxes, so saving in those modes
            // stores empty host, user and password. Index 1 reloads the boxes from the saved
            // config, which means switching away and back discards unsaved edits. Index -1 matches
            // no case and leaves the boxes as they are.
            switch (this.skinComboBox1.SelectedIndex)
            {
                case 0:
                case 2:
                    dSkinTextBox2.Enabled = false;
                    dSkinTextBox3.Enabled = false;
                    dSkinTextBox4.Enabled = false;
                    dSkinTextBox1.Enabled = false;
                    dSkinTextBox2.Text = "";
                    dSkinTextBox3.Text = "";
                    dSkinTextBox4.Text = "";
                    dSkinTextBox1.Text = "";
                    break;
                case 1:
                    dSkinTextBox2.Enabled = true;
                    dSkinTextBox3.Enabled = true;
                    dSkinTextBox4.Enabled = true;
                    dSkinTextBox1.Enabled = true;
                    this.dSkinTextBox1.Text =Global.configModel.proxy_host ;
                    this.dSkinTextBox2.Text =Global.configModel.proxy_port.ToString();
                    this.dSkinTextBox3.Text =Global.configModel.proxy_user_name ;
                    this.dSkinTextBox4.Text =Global.configModel.proxy_user_pwd;
                    break;

            }
        }

        private void dSkinButton3_Click(object sender, EventArgs e)
        {
            // The loading overlay shown here is hidden only in getNetworkCallback, so the callback
            // must run on every path.
            this.ShowLoading();
            var po = new ParamObject();
            po.p5 = this.skinComboBox1.SelectedIndex;
            po.p1 = this.dSkinTextBox1.Text;
            po.p2 = this.dSkinTextBox2.Text;
            po.p3 = this.dSkinTextBox3.Text;
            po.p4 = this.dSkinTextBox4.Text;

            TaskTools task = new TaskTools();

            // getNetworkCallback casts its argument to ParamObjectOut, so it expects the value
            // that getNetwork returns.
            task.Run(this, po, getNetwork, getNetworkCallback);
        }
        private LANRETO.ParamObjectOut getNetwork(object paramO)
        {
            string retstr = string.Empty;
            ParamObjectOut paramObject = new ParamObjectOut();
            try
            {
                Utils.consoleLog(ServiceDataCore.server_domain + "/network.txt");
                ParamObject po = (ParamObject)paramO;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(ServiceDataCore.server_domain + "/network.txt");
                if (po.p5 == 1)
                {
                    var web = new WebProxy(po.p1, Utils.StrToInt(po.p2));
                    if (po.p3.Length > 0)
                    {
                        web.Credentials = new NetworkCredential(po.p3, po.p4);
                    }
                    httpWebRequest.Proxy = web;
                }
                else if (po.p5 == 2)
                {
                    httpWebRequest.Proxy = System.Net.WebRequest.GetSystemWebProxy();
                }
                httpWebRequest.KeepAlive = false;
                // This sets a process-wide limit on ServicePointManager rather than a setting of
                // this request alone.
                System.Net.ServicePointManager.DefaultConnectionLimit = 100;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                // The request asks for gzip or deflate by hand, so the body is decompressed below
                // according to ContentEncoding rather than automatically.
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;
                httpWebRequest.Method = "GET";
                // Both the connect/response timeout and the stream read timeout are 5000 ms, so an
                // unreachable proxy fails within about five seconds each and lands in the catch.
                httpWebRequest.Timeout = 5000;
                httpWebRequest.ReadWriteTimeout = 5000;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();                                      //定义response为前面的request响应
                // The comparison ignores case, so a header of "GZIP" also takes this branch. Gzip
                // is checked before deflate, so a value naming both is read as gzip.
                if (httpWebResponse.ContentEncoding.ToLower().Contains("gzip"))                                         //如果使用了GZip则先解压
                {
                    using (GZipStream stream = new GZipStream(httpWebResponse.GetResponseStream(), CompressionMode.Decompress))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            retstr = reader.ReadToEnd();
                        }
                    }
                }
                else if (httpWebResponse.ContentEncoding.ToLower().Contains("deflate"))                             //如果使用了Deflate则先解压
                {
                    using (DeflateStream stream = new DeflateStream(httpWebResponse.GetResponseStream(), CompressionMode.Decompress))
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            retstr = reader.ReadToEnd();
                        }
                    }
                }
                else
                {
                    using (Stream stream = httpWebResponse.GetResponseStream())                                     //原始响应流
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))                       //以字符流的方式读取HTTP响应
                        {
                            retstr = reader.ReadToEnd();
                        }
                    }
                }
                // isSuccess is set only after the whole body is read. Any exception leaves it at
                // its default and fills errStr instead.
                paramObject.retStr = retstr;
                paramObject.isSuccess = true;
            }
            catch (Exception ex)
            {
                Utils.writeLog("frmsetting_err", ex.ToString());
                paramObject.errStr = ex.Message;
            }
            return (paramObject);
        }
        private void getNetworkCallback(object param0)
        {
            var po = (ParamObjectOut)param0;
            if (po.isSuccess)
            {
                // Only a body that is exactly "ok" counts as success. Trailing whitespace or a
                // newline in network.txt makes the test report failure 1001 with that text.
                if (po.retStr == "ok")
                {
                    MessageBox.Show("网络连接测试成功", "提示");
                    
                }
                else { MessageBox.Show("网络连接失败:1001,请重新配置参数," + po.retStr, "提示"); }
            }
            else
            {
                MessageBox.Show("网络连接失败:1002,请重新配置参数," + po.errStr, "提示");
            }
            this.HideLoading();
        }

        private void dSkinButton4_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is lowercased, which is why the save step compares paths
                    // without regard to case.
                    this.dSkinTextBox6.Text = dialog.SelectedPath.ToLower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("选择存储目录失败,"+ex.Message);
            }
        }
        /// <summary>
        /// Returns "success" or the text of the first exception, and stops recursing at the first
        /// subfolder that fails. Files already copied stay in dPath.
        /// </summary>
        public string CopyFolder(string sPath, string dPath)
        {
            string result = "success";
            try
            {
                if (!System.IO.Directory.Exists(dPath))
                {
                    System.IO.Directory.CreateDirectory(dPath);
                }
                DirectoryInfo sdir = new DirectoryInfo(sPath);
                FileInfo[] fileArray = sdir.GetFiles();
                foreach (FileInfo file in fileArray)
                {
                    // The match is ordinal and case-sensitive, so "book1.txt" is copied while
                    // "Book1.txt" and "notes.txt" are skipped. Existing target files are
                    // overwritten.
                    if (file.Name.Contains("book") || file.Name.Contains("breif"))
                    {
                        file.CopyTo(dPath + @"\" + file.Name, true);
                    }

                }
                DirectoryInfo[] subdirArray = sdir.GetDirectories();
                foreach (DirectoryInfo dir in subdirArray)
                {
                    // Example: with sPath D:\a\BookFile holding subfolder x, this recurses with
                    // D:\a\BookFile\x and dPath + "//x". Each level adds its own separator to the
                    // target path.
                    result = CopyFolder(dir.FullName, dPath + "//" + dir.Name);
                    if (result != "success") break;
                }
            }
            catch (Exception ex)
            {
                result = ex.ToString();
            }
            return result;
        }


        private void dSkinButton1_Click(object sender, EventArgs e)
        {
            Global.configModel.proxy_use_type = this.skinComboBox1.SelectedIndex;
            Global.configModel.proxy_host = this.dSkinTextBox1.Text;
            Global.configModel.proxy_port = Utils.StrToInt(this.dSkinTextBox2.Text);
            Global.configModel.proxy_user_name = this.dSkinTextBox3.Text;
            Global.configModel.proxy_user_pwd = this.dSkinTextBox4.Text;
            // The proxy settings are saved here, before the download check, so they take effect
            // even when the storage folder change is refused below.
            UtilsData.updateConfig();

            string sql = "select count(*) from downloadlist where state=2";
            // Counts the state-2 rows in the database, then adds the in-memory ones, so any active
            // download on either side blocks the move.
            var res = Utils.StrToInt(SQLiteDBHelper.ExecuteScalar(sql, null));
            // 下载中的状态2只写在内存的下载列表里
            res += Global.downloadTable.Select("state=2").Length;
          

            // When downloads are active, the folder in dSkinTextBox6 is not saved, yet the success
            // message at the end is still shown and the form closes.
            if (res > 0)
            {
                MessageBox.Show("当前有正在下载的任务,存储目录设置无效");
            }
            else {
                this.ShowLoading();
                var tpath = this.dSkinTextBox6.Text;
                try
                {
                    // 未设置存储目录时书籍在程序目录下(同下载线程)
                    if (string.IsNullOrEmpty(Global.configModel.file_path)) Global.configModel.file_path = Global.applicationPath;
                    // Moving only happens when a new path was picked, it differs from the saved
                    // one, and the old BookFile folder exists. A path picked in the dialog is
                    // lowercased, so an existing folder that differs only in case is the same one.
                    if (!string.IsNullOrEmpty(tpath) && !(string.Equals(tpath, Global.configModel.file_path, StringComparison.OrdinalIgnoreCase) && Directory.Exists(tpath)) && Directory.Exists(Global.configModel.file_path + "/BookFile"))
                    {
                        // The books are copied to the new location first, and the old tree is
                        // deleted only when every file and folder reports "success".
                        string copyResult = CopyFolder(Global.configModel.file_path + "/BookFile", tpath + "/BookFile");
                        if (copyResult != "success")
                        {
                            // 复制未完成: 书籍留在原目录, 存储目录不变
                            tpath = Global.configModel.file_path;
                            throw new IOException(copyResult);
                        }
                        DirectoryInfo dirInfo = new DirectoryInfo(Global.configModel.file_path + "/BookFile");
                        // Removes the old BookFile tree recursively once every file is copied.
                        dirInfo.Delete(true);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("原存储目录出现异常," + ex.Message);
                }
                // Reached whether or not the move threw, because the catch above only shows a
                // message. After a failed copy tpath is the old folder again.
                Global.configModel.file_path = tpath;
                UtilsData.updateConfig();
                this.HideLoading();
            }
            MessageBox.Show("系统设置成功", "操作提示");
            this.Close();
        }



        private void dSkinButton5_Click(object sender, EventArgs e)
        {
            // Discards the folder picked in this session and shows the saved one again, so saving
            // afterwards finds the two paths equal and moves nothing.
            dSkinTextBox6.Text = Global.configModel.file_path;
        }
    }
}
