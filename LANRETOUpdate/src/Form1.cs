/*
 * Downloads an update package from a URL given on the command line, unpacks it over the program
 * folder, runs any database statements listed for versions newer than the installed one, then
 * starts the main program again and exits. The constructor reads four arguments and sets isUpdate,
 * and Form1_Shown then stops running copies of the main program and starts UpdateVersion on a
 * worker thread. That thread reports progress through setLabel and initProcess, using Invoke to
 * reach the UI thread when needed. A setLabel call with maxValue -1 marks failure and shows the
 * two buttons, both of which end the process.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LANRETO;

namespace LANRETOUpdate
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Startup folder; the downloaded zip goes under its Update subfolder and the archive is
        /// unpacked into the folder itself.
        /// </summary>
        private string appPath;
        /// <summary>
        /// file_url, ver_str and cur_ver come from arguments 1, 3 and 4: the package address, the
        /// version used in the saved zip name, and the installed version compared against
        /// SqlUpdate.xml.
        /// </summary>
        private string file_url;
        private string ver_str;
        private string cur_ver;
        /// <summary>
        /// Set only when all arguments are present; without it Form1_Shown starts nothing.
        /// </summary>
        private bool isUpdate = false;
        public Form1()
        {
            InitializeComponent();
            appPath = Application.StartupPath;
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the executable path, so five elements are needed for the four values read
            // below; with fewer, only the red error text and both buttons are shown.
            if (args.Length > 4)
            {
                file_url = args[1];
                lbl_desc.Text = args[2];
                ver_str = args[3];
                cur_ver = args[4];
                lbl_ver.Text = "开始下载更新补丁";
                isUpdate = true;
            }
            else
            {
                lbl_ver.Text = "参数无效,请从图创建筑规范中打开版本更新工具";
                lbl_ver.ForeColor = Color.Red;
                btn_ok.Visible = true;
                btn_close.Visible = true;
            }
        }
        /// <summary>
        /// Runs on the worker thread: it streams the download to disk, unpacks it, applies database
        /// statements, then calls showComplete. Any failure leaves the error state on screen.
        /// </summary>
        private void UpdateVersion()
        {
            try
            {
                bool isDone = false;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(file_url);
                request.ProtocolVersion = HttpVersion.Version10;
                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                int progress = 0;
                // ContentLength is -1 when the server sends no length; initProcess then clamps the
                // bar maximum to 0 and the loop below reports no percentages.
                long totalsize = response.ContentLength;
                if (progress_update.InvokeRequired)
                {
                    initProcessDelegate ip = new initProcessDelegate(initProcess);
                    Invoke(ip, new object[] { (int)totalsize });
                }
                else
                {
                    initProcess((int)totalsize);
                }
                if (!Directory.Exists(appPath + "/Update"))
                {
                    Directory.CreateDirectory(appPath + "/Update");
                }
                using Stream responseStream = response.GetResponseStream();
                using Stream fileStream = new FileStream(appPath + "/Update/ver" + ver_str + ".zip", FileMode.Create);
                long tmpCurrentSize = 0;
                byte[] buffer = new byte[40960];
                while (!isDone)
                {
                    int i = responseStream.Read(buffer, 0, buffer.Length);
                    // Read returns 0 only at end of stream; the two-second pause keeps the
                    // finished-download status visible before unpacking begins.
                    if (i <= 0)
                    {
                        isDone = true;
                        if (lbl_ver.InvokeRequired)
                        {
                            setLabelDelegate sl = new setLabelDelegate(setLabel);
                            Invoke(sl, new object[] { "下载完毕,正在更新本地文件", 0, 0 });
                        }
                        else
                        {
                            setLabel("下载完毕,正在更新本地文件", 0, 0);
                        }
                        Thread.Sleep(2000);
                        break;
                    }
                    fileStream.Write(buffer, 0, i);
                    tmpCurrentSize = i + tmpCurrentSize;
                    // The ratio is rounded to two decimals, then scaled: 20480 of 81920 bytes
                    // gives 0.25, so 25.
                    progress = (int)Math.Round(Math.Round((float)tmpCurrentSize / totalsize, 2) * 100, 0);
                    //服务器未给出长度(-1)时没有进度可报
                    if (progress > 100 || totalsize <= 0)
                        continue;
                    // The bar value is the raw byte count, matching the Maximum that initProcess
                    // set from totalsize.
                    if (lbl_ver.InvokeRequired)
                    {
                        setLabelDelegate sl = new setLabelDelegate(setLabel);
                        Invoke(sl, new object[] { "正在下载:" + progress + "%", (int)totalsize, (int)tmpCurrentSize });
                    }
                    else
                    {
                        setLabel("正在下载:" + progress + "%", (int)totalsize, (int)tmpCurrentSize);
                    }
                }
                // Both streams are closed before unpacking so the zip is fully written and no
                // longer held open.
                fileStream.Close();
                responseStream.Close();
                // Entries overwrite existing files of the same name in the startup folder.
                Decompress(appPath + "/Update/ver" + ver_str + ".zip", appPath + "/");
                // The package may carry SqlUpdate.xml; without it the update goes straight to
                // showComplete.
                if (File.Exists(appPath + "\\Update\\SqlUpdate.xml"))
                {
                    List<string> Sqls = new List<string>();
                    XmlDocument doc = new XmlDocument();
                    doc.Load(appPath + "\\Update\\SqlUpdate.xml");
                    XmlNode rootNode = doc.SelectSingleNode("root");
                    XmlNodeList versionNodeList = rootNode.SelectNodes("version ");
                    string msg = "";
                    int verStrValue = getVersionValue(cur_ver);
                    for (int i = 0; i < versionNodeList.Count; i++)
                    {
                        // Only version nodes whose id converts to a larger number contribute
                        // statements, in document order: cur_ver 1.2.3 gives 10203 and an id of
                        // 1.2.4 gives 10204, so that node's items are collected.
                        if (getVersionValue(versionNodeList[i].Attributes["id"].Value) > verStrValue)
                        {
                            XmlNodeList itemNodes = versionNodeList[i].SelectNodes("item ");
                            for (int j = 0; j < itemNodes.Count; j++)
                            {
                                Sqls.Add(itemNodes[j].Attributes["sql"].Value);
                            }
                        }
                    }
                    // All collected statements go to one call; if it fails, the failure state is
                    // shown and the main program is not started again.
                    if (!SQLiteDBHelper.DoTransaction(Sqls, out msg))
                    {
                        if (lbl_ver.InvokeRequired)
                        {
                            setLabelDelegate sl = new setLabelDelegate(setLabel);
                            Invoke(sl, new object[] { "更新失败,请到官方网站下载最新客户端", -1, 0 });
                        }
                        else
                        {
                            setLabel("更新失败,请到官方网站下载最新客户端", -1, 0);
                        }
                        return;
                    }
                }
                showComplete();

            }
            catch (System.Exception ex)
            {
                // Network, file, archive and XML exceptions all end here: the full text is shown,
                // then the failure state reveals the buttons.
                MessageBox.Show(ex.ToString());
                if (lbl_ver.InvokeRequired)
                {
                    setLabelDelegate sl = new setLabelDelegate(setLabel);
                    Invoke(sl, new object[] { "更新失败,请到官方网站下载最新客户端", -1, 0 });
                }
                else
                {
                    setLabel("更新失败,请到官方网站下载最新客户端", -1, 0);
                }
            }
        }
        /// <summary>
        /// Called from the worker thread after a successful update: shows completion, starts the
        /// main program by name from the startup folder, then exits the application.
        /// </summary>
        private void showComplete()
        {
            if (lbl_ver.InvokeRequired)
            {
                setLabelDelegate sl = new setLabelDelegate(setLabel);
                Invoke(sl, new object[] { "更新完成", 0, 0 });
            }
            else
            {
                setLabel("更新完成", 0, 0);
            }
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.WorkingDirectory = Application.StartupPath;
            process.StartInfo.FileName = "TCReader";
            process.Start();
            Application.Exit();
        }
        private delegate void setLabelDelegate(string text, int maxValue, int currentValue);
        /// <summary>
        /// maxValue selects the effect: above 0 moves the bar to currentValue, 0 changes only the
        /// text, and -1 also shows both buttons. Text containing the failure phrase turns the label
        /// red.
        /// </summary>
        private void setLabel(string text, int maxValue, int currentValue)
        {
            if (text.Contains("更新失败"))
            {
                lbl_ver.ForeColor = Color.Red;
            }
            lbl_ver.Text = text;
            if (maxValue > 0)
            {
                progress_update.Value = currentValue;
            }
            if (maxValue == -1)//出错后显示关闭按钮
            {
                btn_ok.Visible = true;
                btn_close.Visible = true;
            }
        }
        private delegate void initProcessDelegate(int maxValue);
        /// <summary>
        /// Clamping keeps a -1 content length from becoming a negative Maximum; the bar restarts at
        /// 0.
        /// </summary>
        private void initProcess(int maxValue)
        {
            progress_update.Maximum = Math.Max(maxValue, 0);
            progress_update.Value = 0;
        }
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (isUpdate)
            {
                // Running copies of the main program are killed before the worker starts
                // overwriting files in its folder.
                this.ControlBox = false;
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("TCReader");
                for (int i = 0; i < processes.Length; i++)
                {
                    processes[i].Kill();
                }
                // A separate thread keeps the form responsive while the download blocks on network
                // reads.
                Thread thread = new Thread(new ThreadStart(UpdateVersion));
                thread.Start();
            }
        }
        private void panelEx1_Paint(object sender, PaintEventArgs e)
        {

        }

        #region 解压缩用到的函数
        /// <summary>
        /// Packs each listed file into a flat zip at the given level, using only file names. Files
        /// that cannot be opened are skipped; each added file is deleted afterwards, followed by a
        /// SleepTimer millisecond pause.
        /// </summary>
        public void Compress(List<FileInfo> fileNames, string zipFileName, int CompressionLevel, int SleepTimer)
        {
            using (ZipOutputStream zps = new ZipOutputStream(File.Create(zipFileName)))
            {
                try
                {
                    zps.SetLevel(CompressionLevel);
                    foreach (FileInfo file in fileNames)
                    {
                        //打开压缩文件
                        FileStream streamToZip = null;
                        try
                        {
                            streamToZip = file.Open(FileMode.Open, FileAccess.ReadWrite);
                        }
                        catch
                        {
                            continue;
                        }
                        byte[] buffer = new byte[2048];
                        int sizeRead = buffer.Length;
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file.Name));
                        // The entry time is the earlier of creation and last write time.
                        entry.DateTime = file.CreationTime > file.LastWriteTime ? file.LastWriteTime : file.CreationTime;
                        zps.PutNextEntry(entry);
                        while (true)
                        {
                            sizeRead = streamToZip.Read(buffer, 0, sizeRead);
                            if (sizeRead <= 0)
                                break;
                            zps.Write(buffer, 0, sizeRead);
                        }
                        streamToZip.Close();
                        file.Delete();
                        Thread.Sleep(SleepTimer);
                    }
                }
                finally
                {
                    // Finish writes the archive's central directory even if an entry throws part
                    // way.
                    zps.Finish();
                    zps.Close();
                }
            }
        }
        /// <summary>
        /// 解压文件
        /// </summary>
        public void Decompress(string zipFile, string targetPath)
        {
            // Creates targetPath if missing, then recreates each entry's folders and files beneath
            // it, resolving every entry name through GetExtractPath.
            if (!Directory.Exists(targetPath))
                Directory.CreateDirectory(targetPath);
            byte[] data = new byte[40960];
            int size = 40960;
            ZipEntry theEntry = null;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFile)))
            {
                while ((theEntry = s.GetNextEntry()) != null)
                {

                    if (theEntry.IsDirectory)
                    {
                        //根目录
                        string dirPath = GetExtractPath(targetPath, theEntry.Name);
                        if (!Directory.Exists(dirPath))
                            Directory.CreateDirectory(dirPath);
                    }
                    else
                    {
                        //根目录下的文件名称
                        if (theEntry.Name != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(GetExtractPath(targetPath, theEntry.Name)))
                            {
                                while (true)
                                {
                                    // On a ZipInputStream, Read returns 0 at the end of the
                                    // current entry, not the whole archive.
                                    size = s.Read(data, 0, data.Length);
                                    if (size <= 0)
                                    {
                                        break;
                                    }
                                    streamWriter.Write(data, 0, size);
                                }
                                streamWriter.Close();
                            }
                        }
                    }
                }
                s.Close();
            }
            // Decompress updates the status itself, so callers on either thread get the message.
            if (lbl_ver.InvokeRequired)
            {
                setLabelDelegate sl = new setLabelDelegate(setLabel);
                Invoke(sl, new object[] { "文件覆盖完成,等待最后操作", 0, 0 });
            }
            else
            {
                setLabel("文件覆盖完成,等待最后操作", 0, 0);
            }
        }
        /// <summary>
        /// Joins an entry name to the root and throws InvalidDataException when the resolved full
        /// path falls outside the root, for example an entry named with leading parent-folder
        /// segments.
        /// </summary>
        private static string GetExtractPath(string rootDir, string entryName)
        {
            string basePath = Path.GetFullPath(rootDir);
            // The trailing separator stops the prefix test from accepting a sibling folder, so a
            // root of C:\App does not match C:\App2\x.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Zip entry is outside the target folder: " + entryName);
            return fullPath;
        }
        #endregion
        /// <summary>
        /// Pads each dot-separated part to at least two digits and joins them: 1.2.10 becomes
        /// 010210, so 10210. Parts of three or more digits are kept whole.
        /// </summary>
        private int getVersionValue(string versionStr)
        {
            string tmpVersionStr = string.Empty;
            string[] parts = versionStr.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length < 2)
                {
                    tmpVersionStr += "0" + parts[i];
                }
                else
                {
                    tmpVersionStr += parts[i];
                }
            }
            return StrToInt(tmpVersionStr, 0);
        }
        /// <summary>
        /// int.TryParse writes 0 to intValue on failure, so text with non-digits or beyond int
        /// range yields 0 here.
        /// </summary>
        private int StrToInt(object strValue, int defValue)
        {
            int intValue = defValue;
            if ((strValue != null) && (strValue != DBNull.Value))
                int.TryParse(strValue.ToString(), out intValue);
            return intValue;
        }
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // file_url is set only when launched with full arguments, so the site opens only after
            // a real update attempt; the process exits either way.
            if (!string.IsNullOrEmpty(file_url))
            {
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            Environment.Exit(0);
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Opens the fixed web address in the default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }
    }
}
