/*
 * Downloads one queued book on a worker thread into the folder innerPath/BookFile/book_<id>, and
 * reports progress through the book's row in Global.downloadTable, the downloadlist table and a UI
 * callback. DownloadBook takes one of three paths by the row's typeId. Types 0 and 3 fetch an XML
 * entry list, then each entry's detail and mark images. Types 1 and 2 stream a single file with
 * byte-range resume. Type 4 fetches a list and downloads each imgnode image. The row's state
 * column is shared with the UI: every loop polls it through getBookState and stops when it reads
 * 3. postState writes progress back into the row and, for any state other than 2, persists it and
 * releases the queue slot; downloadDone then moves the book from downloadlist to nativebooklist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Net;
using System.Data;
using System.Data.SQLite;
using System.Threading;
namespace LANRETO
{
    /// <summary>
    /// 下载队列中的每一本图书对象，实现其方法
    /// </summary>
    public class DownloadThread
    {
      /// <summary>
      /// Parsed from the thread argument. It is the key for the in-memory row lookups, the SQL
      /// updates and the callbacks.
      /// </summary>
      public  int bookId;
     /// <summary>
     /// Resume marker, whose meaning depends on the path. For types 0/3 it is the id of the last
     /// finished entry, for types 1/2 the number of bytes already written, and for type 4 the name
     /// attribute of the last saved image. postState copies it into the row, and updateDataBase
     /// stores it.
     /// </summary>
     public  string lastbreifId = "0";
      /// <summary>
      /// Progress from 0 to 100. Each path recomputes it after a unit of work, before calling
      /// postState(2).
      /// </summary>
      public int lastPercentage; //最后下载进度比重
     /// <summary>
     /// Set by postState to the percentage it reported when the state was not 2 or the value had
     /// changed.
     /// </summary>
     public  int lastPostPercentage; //最后发送的比重
     /// <summary>
     /// The shared row in Global.downloadTable for this book. It supplies the resume values and
     /// metadata, and its state column is the channel through which a stop request (3) reaches this
     /// thread.
     /// </summary>
     private DataRow oRowCurrent;  //下载数据信息
     public  bool isFinished = false; //是否完成
      public string threadId = "";//--下载线程标识，以防下载相同bookid时找不到线程
      /// <summary>
      /// 启动下载线程
      /// </summary>
        public void DownloadBook(object threadName)
        {
            // When file_path is null or empty, the application path is used instead. Every file
            // for the book goes under innerPath/BookFile/book_<threadName>.
            String innerPath = String.IsNullOrEmpty(Global.configModel.file_path) ? Global.applicationPath : Global.configModel.file_path;

            //根据类型下载数据，存储路径为innerPath+"/BookFile/book_"+sid
             bookId = Utils.StrToInt(threadName);
            // The code uses the row directly without a null check, so the book must already be
            // queued in downloadTable before this thread starts.
            oRowCurrent = UtilsData.findDataRow(bookId, Global.downloadTable);
            // Starts from the stored percentage and marker so a paused download reports its old
            // progress until the first new unit finishes.
            lastPercentage = Utils.StrToInt(oRowCurrent["percentage"]);
            lastbreifId = oRowCurrent["last_breifId"].ToString();//这里可能out
            XmlDocument doc = new XmlDocument();
            // Marks the book as running. postState returns early if the row already says 3, so a
            // stop requested before the thread started is not overwritten here.
            postState(2);
            int typeId = Utils.StrToInt(oRowCurrent["typeId"]);
            // Types 0 and 3 are entry-list books. Their list XML is saved as book.mct, and each
            // entry gets its own detail file and mark images.
            if (typeId == 0 || typeId == 3)//从服务器中下载xml数据
            {
                try
                {
                    // Asks the service for the entry list of this book. setParamData adds whatever
                    // common parameters the service needs to the query string.
                    string paramStr = "&act=getcrierionbrief&sid=" + threadName;
                    paramStr = Utils.setParamData(paramStr);
                    Utils.consoleLog(paramStr);

                    string xmlStr = ServiceDataCore.getWebResponseDataStr(paramStr);
                    Utils.consoleLog(xmlStr);
                    StringReader sr = new StringReader(xmlStr);
                    doc.Load(sr);
                    // The list request may take a while, so the stop flag is checked before any
                    // file is written.
                    if (getBookState() == 3)
                    {
                       postState(3); //停止报事
                        return;
                    }
                    // The service reports failure inside <root> as an <error> element with a
                    // result attribute. getErrorState maps it to a state code, and a non-2 code
                    // persists the state and frees the queue slot.
                    XmlNode errorNode = doc.SelectSingleNode("root").SelectSingleNode("error");
                    if (errorNode != null)
                    {
                        int errorType = Utils.getErrorState(errorNode.Attributes["result"].Value);
                        postState(errorType);
                        return;
                    }
                    //最后保存文件
                    if (!Directory.Exists(innerPath + "/BookFile/book_" + threadName))
                    {
                        // CreateDirectory is only reached when the folder is missing. Existing
                        // entry files in it are kept, so a resumed download skips them by id
                        // rather than re-fetching.
                        Directory.CreateDirectory(innerPath + "/BookFile/book_" + threadName);
                    }

                    // Create truncates an existing file, so no old tail bytes remain after the new text.
                    FileStream fs = new FileStream(innerPath + "/BookFile/book_" + threadName + "/book.mct", FileMode.Create);
                    StreamWriter wf = new StreamWriter(fs);
                    // The raw response text is stored as returned, so the saved list matches
                    // exactly what the loop below parses.
                    wf.Write(xmlStr);
                    wf.Close();
                    fs.Close();

                }
                catch (Exception ex)
                {
                    // Any failure while fetching or saving the list logs the exception and ends
                    // the thread with state 10.
                    Utils.writeLog("downloadthread", ex.ToString());
                    postState(10);//失败啦
                    return;
                }
                // Parsed as an integer because the entry ids are compared numerically below. A
                // marker of 0 or an unparseable one means start from the first entry.
                int last_breifId = Utils.StrToInt(oRowCurrent["last_breifId"]);
                if (getBookState() == 3)
                {
                    postState(3); //停止报事
                    return;
                }
                try
                {
                    XmlNode root = doc.SelectSingleNode("root");
                    // The XPath "//node" selects node elements at any depth of the document, not
                    // only direct children of root.
                    XmlNodeList nodes = root.SelectNodes("//node");

                    // Entries up to and including the stored id are skipped. With ids 11, 12, 13
                    // and a marker of 12, entry 11 is skipped, the match on 12 turns skipping off
                    // but 12 itself is not fetched, and 13 is the first downloaded. When no id
                    // matches, every entry is skipped and the book is reported complete.
                    bool isSkipping = last_breifId > 0; //第一个报事标志，存在则跳过
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Checked once per entry so a stop takes effect between entries even when
                        // they are being skipped.
                        if (getBookState() == 3)
                        {
                            postState(3); //停止报事
                            return;
                        }
                        if (isSkipping)
                        {
                            if (last_breifId == Utils.StrToInt(nodes[i].Attributes["id"].Value))
                            {
                                isSkipping = false;
                            } 
                        }
                        else
                        {
                            try
                            {
                                // Each entry has its own detail document, keyed by the entry's id
                                // attribute.
                                string paramDetailStr = "&act=getcrieriondetail&sid=" + nodes[i].Attributes["id"].Value;
                                paramDetailStr = Utils.setParamData(paramDetailStr);
                                string xmlBriefStr = ServiceDataCore.getWebResponseDataStr(paramDetailStr);

                                XmlDocument docDetail = new XmlDocument();
                                StringReader srdetail = new StringReader(xmlBriefStr);
                                docDetail.Load(srdetail);
                                if (getBookState() == 3)
                                {
                                    postState(3); //停止报事
                                    return;
                                }
                                //先判断error，如果出错则停止
                                XmlNode errorNode2 = docDetail.SelectSingleNode("root").SelectSingleNode("error");
                                // An error in one entry's detail stops the whole book with the
                                // mapped state, and lastbreifId still holds the previous finished
                                // entry.
                                if (errorNode2!=null)
                                {
                                    int errorType = Utils.getErrorState(errorNode2.Attributes["result"].Value);
                                    postState(errorType);
                                    return;
                                }
                                //从详细报事中下载过来进行拼凑图片相关路径，进行下载，解析下来

                                XmlNodeList cids = docDetail.SelectSingleNode("root").SelectSingleNode("node").SelectSingleNode("markcollection").ChildNodes;
                                foreach (XmlNode cid in cids)
                                {
                                    try
                                    {
                                        if (getBookState() == 3)
                                        {
                                            postState(3); //停止报事
                                            return;
                                        }
                                        //批注图片保存
                                        string markSource = cid.Attributes["src"].Value;
                                        // Image requests use HTTP/1.0 and a fixed browser user
                                        // agent, the same settings as every other download in this
                                        // class.
                                        HttpWebRequest downloadMarkCid = (HttpWebRequest)WebRequest.Create(markSource);
                                        downloadMarkCid.Method = "GET";
                                        downloadMarkCid.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                                        downloadMarkCid.ProtocolVersion = HttpVersion.Version10;

                                        // proxy_use_type 1 uses the configured host and port, with
                                        // credentials only when a user name is set. Type 2 uses
                                        // the system proxy. Any other value leaves the request's
                                        // default proxy.
                                        if (Global.configModel.proxy_use_type == 1)
                                        {
                                            WebProxy proxyCid = new WebProxy(Global.configModel.proxy_host, Global.configModel.proxy_port);
                                            if (Global.configModel.proxy_user_name.Length > 0)
                                            {
                                                proxyCid.Credentials = new NetworkCredential(Global.configModel.proxy_user_name, Global.configModel.proxy_user_pwd);
                                            }
                                            downloadMarkCid.Proxy = proxyCid;
                                        }
                                        else if (Global.configModel.proxy_use_type == 2)
                                        {
                                            downloadMarkCid.Proxy = WebRequest.GetSystemWebProxy();
                                        }
                                        using HttpWebResponse responseMarkCid = (HttpWebResponse)downloadMarkCid.GetResponse();
                                        using Stream readMarkCid = responseMarkCid.GetResponseStream();
                                        // The body is read one byte at a time so the stop flag can
                                        // be checked after each byte. A stop mid-image returns
                                        // before anything is written for that image.
                                        List<byte> mciBytes = new List<byte>();
                                        while (true)
                                        {
                                            int r = readMarkCid.ReadByte();
                                            if (r == -1)
                                            {
                                                break;//读完啦
                                            }

                                            mciBytes.Add((byte)r);
                                            if (getBookState() == 3)
                                            {
                                                postState(3); //停止报事
                                                return;
                                            }
                                        }
                                        byte[] mciFiles = mciBytes.ToArray();
                                        // Saved as breif_<entryId>_<markId>.mci. bookFilePath
                                        // throws if the combined name would leave the book folder,
                                        // and that exception is caught just below like any other
                                        // image failure.
                                        File.WriteAllBytes(bookFilePath(innerPath + "/BookFile/book_" + threadName, "breif_" + nodes[i].Attributes["id"].Value + "_" + cid.Attributes["id"].Value + ".mci"), mciFiles);
                                        readMarkCid.Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed mark image is only logged. The loop moves on to
                                        // the next mark, and the entry is still counted as done.
                                        Utils.writeLog("downloadmark",ex.ToString());
                                    }
                                    // A 50 ms pause follows each mark, whether it succeeded or
                                    // failed.
                                    Thread.Sleep(50);
                                }
                                //批注保存完毕
                                FileStream fs2 = new FileStream(bookFilePath(innerPath + "/BookFile/book_" + threadName, "breif_" + nodes[i].Attributes["id"].Value + ".mct"), FileMode.Create);
                                // The entry's detail XML is written as breif_<entryId>.mct only
                                // after all its marks have been attempted, so the entry's own file
                                // comes last.
                                StreamWriter wf2 = new StreamWriter(fs2);
                                wf2.Write(xmlBriefStr);
                                wf2.Close();
                                fs2.Close();
                                if (getBookState() == 3)
                                {
                                    postState(3); //停止报事
                                    return;
                                }
                                // Position in the full list, rounded to two decimals before
                                // scaling. For entry i=0 of 3, 1/3 rounds to 0.33, giving 33; for
                                // i=2 it is 1.00, giving 100. Skipped entries count toward the
                                // position, so a resumed book continues from its earlier
                                // percentage.
                                lastPercentage = (int)Math.Round(Math.Round((decimal)(i + 1) / nodes.Count, 2) * 100, 0);
                                // Updated only after the entry's files are saved, so a stop or
                                // crash before this point re-downloads the entry on resume.
                                lastbreifId = nodes[i].Attributes["id"].Value;
                                // Progress with state 2 updates the row and the UI only. The
                                // database keeps the older values until a non-2 state is posted.
                                postState(2);

                                // A short pause between entries.
                                System.Threading.Thread.Sleep(20);
                            }
                            catch (Exception ex)
                            {
                                // Unlike a mark failure, a failure fetching or saving an entry's
                                // detail ends the book with state 10.
                                Utils.writeLog("briefdetail" , ex.ToString());
                                postState(10);
                                return;
                            }
                        }                      
                    }
                    // State 5 is posted first, so the row, downloadlist and the queue pool see
                    // completion before downloadDone moves the book into nativebooklist.
                    postState(5);
                    downloadDone();
                }
                catch (Exception ex)
                {
                    // Reached by XML errors outside the per-entry try, such as a missing root.
                    // This path writes no log entry.
                    postState(10);
                    return;
                }
            }
            else if ( typeId == 1 || typeId == 2)//pdf consts
            {

                try
                {
                    //获取mct文件信息只；
                   string paramPdfStr = "&act=getcrierionpath&sid=" + bookId;
                   // For file books the service returns a path document rather than an entry list,
                   // requested by bookId.
                   paramPdfStr = Utils.setParamData(paramPdfStr);
                   string xmlPdfBriefStr = ServiceDataCore.getWebResponseDataStr(paramPdfStr);
                    
                    StringReader srPdf = new StringReader(xmlPdfBriefStr);
                    XmlDocument xmlDocPdf = new XmlDocument();
                    xmlDocPdf.Load(srPdf);
                    if (getBookState() == 3)
                    {
                        postState(3); //停止报事
                        return;
                    }
                    XmlNode errorNodePdf = xmlDocPdf.SelectSingleNode("root").SelectSingleNode("error");
                    if (errorNodePdf != null)
                    {
                        int errorType = Utils.getErrorState(errorNodePdf.Attributes["result"].Value);
                        postState(errorType);
                        return;
                    }
                    //获取相应pdf链接后，开始下载;有则覆盖，无则全新下载，支持断点下载
                    XmlNode rootPdf = xmlDocPdf.SelectSingleNode("root");
                    // The result attribute of root holds the URL of the file that is downloaded.
                    string pdfPath = rootPdf.Attributes["result"].Value;
                    try
                    {
                    bool isDone = false;
                        //开始断点下载
                    lastPercentage = Utils.StrToInt(oRowCurrent["percentage"]);
                    lastbreifId = oRowCurrent["last_breifId"].ToString();//这里可能out
                    // The stored marker is a byte count here. Example: "409600" resumes from byte
                    // 409600.
                    int last_breifId = Utils.StrToInt(lastbreifId);

                    //当前文件信息
                    HttpWebRequest downloadpdfHWR1 = (HttpWebRequest)WebRequest.Create(pdfPath);//第一个请求是获取相应文件的长度信息
                    downloadpdfHWR1.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                    downloadpdfHWR1.ProtocolVersion = HttpVersion.Version10;

                    if (Global.configModel.proxy_use_type == 1)
                    {
                        WebProxy proxywdls = new WebProxy(Global.configModel.proxy_host, Global.configModel.proxy_port);
                        if (Global.configModel.proxy_user_name.Length > 0)
                        {
                            proxywdls.Credentials = new NetworkCredential(Global.configModel.proxy_user_name, Global.configModel.proxy_user_pwd);
                        }
                        downloadpdfHWR1.Proxy = proxywdls;
                    }
                    else if (Global.configModel.proxy_use_type == 2)
                    {
                        downloadpdfHWR1.Proxy = WebRequest.GetSystemWebProxy();
                    }
                    // This first response is used only for its ContentLength and is closed at
                    // once. That length is the denominator for the percentage and the value
                    // compared with the resume offset.
                    HttpWebResponse pdfResponse1 = (HttpWebResponse)downloadpdfHWR1.GetResponse();
                    long fileLength = pdfResponse1.ContentLength;//获取pdf文件总长度
                    pdfResponse1.Close();

                    //开始下载
                    HttpWebRequest downloadpdfHWR2 = (HttpWebRequest)WebRequest.Create(pdfPath);//这里是下载pdf文件的操作
                    // A second request fetches the body itself, with the same proxy rules as the
                    // first.
                    downloadpdfHWR2.Method = "GET";
                    downloadpdfHWR2.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                    downloadpdfHWR2.ProtocolVersion = HttpVersion.Version10;

                    if (Global.configModel.proxy_use_type == 1)
                    {
                        WebProxy proxywdls = new WebProxy(Global.configModel.proxy_host, Global.configModel.proxy_port);
                        if (Global.configModel.proxy_user_name.Length > 0)
                        {
                            proxywdls.Credentials = new NetworkCredential(Global.configModel.proxy_user_name, Global.configModel.proxy_user_pwd);
                        }
                        downloadpdfHWR2.Proxy = proxywdls;
                    }
                    else if (Global.configModel.proxy_use_type == 2)
                    {
                        downloadpdfHWR2.Proxy = WebRequest.GetSystemWebProxy();
                    }
                    // For PDFs, last_breifId holds a byte count rather than an entry id. A
                    // positive value asks the server for the bytes from that offset onward, so the
                    // bytes already on disk are not fetched again. An offset equal to the file
                    // length (paused after the last bytes) is not asked for: the server refuses it.
                    if (last_breifId > 0 && last_breifId != fileLength)
                    {
                        // AddRange(int) sends a Range header asking for the bytes from the offset
                        // to the end.
                        downloadpdfHWR2.AddRange(last_breifId);//从上次下载的位置继续下载
                    }
                    else
                    {
                        // With no resume offset, a leftover partial file would have new bytes
                        // appended to stale ones, so it is removed first and counting starts at 0.
                        last_breifId = 0;
                        if (File.Exists(innerPath + "/BookFile/book_" + threadName + "/book.mct"))
                        {
                            File.Delete(innerPath + "/BookFile/book_" + threadName + "/book.mct");
                        }
                    }
                    using HttpWebResponse pdfResponse = (HttpWebResponse)downloadpdfHWR2.GetResponse();
                    // The folder is created after the response arrives, so a request that throws
                    // leaves no empty folder behind.
                    if (!Directory.Exists(innerPath + "/BookFile/book_" + threadName))
                    {
                        Directory.CreateDirectory(innerPath + "/BookFile/book_" + threadName);
                    }

                    using Stream pdfStream = pdfResponse.GetResponseStream();
                    using FileStream pdfFileStream = new FileStream(innerPath + "/BookFile/book_" + threadName + "/book.mct", FileMode.OpenOrCreate);
                    // A newly opened stream is at position 0, so seeking Length from the current
                    // position moves to the end. With 409600 bytes already on disk, the ranged
                    // body is appended from byte 409600.
                    pdfFileStream.Seek(pdfFileStream.Length, SeekOrigin.Current);
                    // The counter starts at the resume offset so the percentage and the stored
                    // marker cover the whole file, not just this session.
                    long bytenow = last_breifId;
                    // The body is copied in 40960-byte chunks, with a stop check and a progress
                    // post per chunk.
                    byte[] pdfBArray = new byte[40960];
                    while (!isDone)
                    {
                        Utils.consoleLog("thread pdf bookId:" + bookId + ",getBookState:" + getBookState());
                        if (getBookState() == 3)
                        {
                            postState(3); //停止报事
                            isDone = true;
                            break;
                        }
                        int pdfSize = pdfStream.Read(pdfBArray, 0, pdfBArray.Length);
                        // A read of 0 bytes means the body has ended. Completion is posted and
                        // downloadDone runs while the file stream is still open; it is disposed
                        // after the loop.
                        if (pdfSize <= 0)
                        {
                            isDone = true;
                            postState(5);
                            downloadDone();
                            break;
                        }
                        pdfFileStream.Write(pdfBArray, 0, pdfSize);
                        bytenow = pdfSize + bytenow;
                        // Example: 51200 bytes of 204800 gives 0.25, which yields 25.
                        lastPercentage = (int)Math.Round(Math.Round((float)bytenow / fileLength, 2) * 100, 0);
                        // Stored as text in the same column that holds entry ids for other types.
                        // updateDataBase writes it back on stop or failure, and the next run reads
                        // it as the Range offset.
                        lastbreifId = bytenow.ToString();

                        // Checked again after the write so a stop lands with the marker already
                        // counting the chunk just saved.
                        if (getBookState() == 3)
                        {
                            postState(3); //停止报事
                            isDone = true;
                            break;
                        }
                        postState(2);
                        // A 20 ms pause per chunk.
                        System.Threading.Thread.Sleep(20);
                    }
                    pdfFileStream.Close();
                    pdfStream.Close();
                    }
                    catch (Exception ex)
                    {
                        // Failures after the path document was read (both requests, file writes,
                        // reads) are logged under their own tag and end with state 10.
                        Utils.writeLog("downloadpdf1", ex.ToString());
                        postState(10);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Failures fetching or parsing the path document end with state 10 under a
                    // separate log tag.
                    Utils.writeLog("downloadpdf2",ex.ToString());
                    postState(10);
                    return;
                }
            } else if (typeId == 4)//专题i-station
            {

                try
                {
                    // Type 4 uses the same act as the entry-list books, but with bookId. Its
                    // document is walked for imgnode elements instead of node.
                    String paramZts = "&act=getcrierionbrief&sid=" + bookId;

                    Utils.consoleLog(paramZts);

                    // Logged before setParamData, so the console shows only the act and sid part
                    // of the query.
                    paramZts = Utils.setParamData(paramZts);
                    string xmlZtsStr = ServiceDataCore.getWebResponseDataStr(paramZts);
                    StringReader srZts = new StringReader(xmlZtsStr);
                    XmlDocument docZts = new XmlDocument();
                    docZts.Load(srZts);
                    if (getBookState() == 3)
                    {
                        postState(3); //停止报事
                        return;
                    }

                    //先判断error，如果出错则停止
                    XmlNode errorNodeZts = docZts.SelectSingleNode("root").SelectSingleNode("error");
                    if (errorNodeZts != null)
                    {
                        int errorType = Utils.getErrorState(errorNodeZts.Attributes["result"].Value);
                        postState(errorType);
                        return;
                    }
                    //最后保存文件
                    if (!Directory.Exists(innerPath + "/BookFile/book_" + threadName))
                    {
                        Directory.CreateDirectory(innerPath + "/BookFile/book_" + threadName);
                    }

                    // FileMode.Create truncates an existing list file, so the saved XML is always
                    // the latest response.
                    FileStream fs = new FileStream(innerPath + "/BookFile/book_" + threadName + "/book.mct", FileMode.Create);
                    StreamWriter wf = new StreamWriter(fs);
                    wf.Write(xmlZtsStr);
                    wf.Close();
                    fs.Close();
             
                    // Unlike types 0/3, the marker is kept as text and compared with the name
                    // attribute as an exact string.
                    string last_breifId = oRowCurrent["last_breifId"].ToString();
                     // Skipping starts whenever the stored marker is non-empty. The image whose
                     // name matches is itself skipped, and downloading starts with the one after
                     // it.
                     bool isSkipping = !string.IsNullOrEmpty(last_breifId); //第一个报事标志，存在则跳过

                    //从详细i-station解析，imgnode的src
                    XmlNodeList zts_imgnodes = docZts.SelectSingleNode("root").SelectNodes("//imgnode");

                    // The count is also the denominator of the percentage below.
                    int zts_imgnodesCount = zts_imgnodes.Count;
                    for (int i = 0; i < zts_imgnodesCount; i++)
                    {
                        if (getBookState() == 3)
                        {
                            postState(3); //停止报事
                            return;
                        }
                        if (isSkipping)
                        {
                            // An ordinal, case-sensitive string comparison, so the stored name
                            // must match the attribute exactly.
                            if (last_breifId == zts_imgnodes[i].Attributes["name"].Value)
                            {
                                isSkipping = false;
                            } 
                        }
                        else
                        {


                            //单条图片处理
                            XmlNode nodeZts = zts_imgnodes[i];
                            // Each imgnode's src attribute is the URL requested.
                            string urlZts = nodeZts.Attributes["src"].Value;

                            HttpWebRequest downloadZts = (HttpWebRequest)WebRequest.Create(urlZts);
                            downloadZts.Method = "GET";
                            downloadZts.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
                            downloadZts.ProtocolVersion = HttpVersion.Version10;

                            if (Global.configModel.proxy_use_type == 1)
                            {
                                WebProxy proxyZts = new WebProxy(Global.configModel.proxy_host, Global.configModel.proxy_port);
                                if (Global.configModel.proxy_user_name.Length > 0)
                                {
                                    proxyZts.Credentials = new NetworkCredential(Global.configModel.proxy_user_name, Global.configModel.proxy_user_pwd);
                                }
                                downloadZts.Proxy = proxyZts;
                            }
                            else if (Global.configModel.proxy_use_type == 2)
                            {
                                downloadZts.Proxy = WebRequest.GetSystemWebProxy();
                            }
                            using HttpWebResponse responseZts = (HttpWebResponse)downloadZts.GetResponse();
                            using Stream readZts = responseZts.GetResponseStream();
                            // Read byte by byte so a stop can interrupt one image. Nothing is
                            // written for an image that was stopped mid-read.
                            List<byte> mciBytes = new List<byte>();
                            while (true)
                            {
                                int r = readZts.ReadByte();
                                if (r == -1)
                                {
                                    break;//读完啦
                                }

                                mciBytes.Add((byte)r);
                                if (getBookState() == 3)
                                {
                                    postState(3); //停止报事
                                    return;
                                }
                            }
                            byte[] mciFiles = mciBytes.ToArray();
                            // Saved as breif_<name>.mci. There is no per-image catch here, so one
                            // failed image, or a name rejected by bookFilePath, ends the whole
                            // book with state 10 through the outer catch.
                            File.WriteAllBytes(bookFilePath(innerPath + "/BookFile/book_" + threadName, "breif_" + nodeZts.Attributes["name"].Value + ".mci"), mciFiles);
                            readZts.Close();


                            // Progress is recorded only while the row still reads 2. Any other
                            // state, such as one set elsewhere, is re-posted as is, which persists
                            // it and releases the queue slot, and the thread returns.
                            if (getBookState() == 2)
                            {
                                // Example: image i=4 of 8 gives 5/8 = 0.625, which rounds to 0.63
                                // and yields 63.
                                lastPercentage = (int)Math.Round(Math.Round((decimal)(i + 1) / zts_imgnodesCount, 2) * 100, 0);
                                lastbreifId = nodeZts.Attributes["name"].Value;

                                Utils.consoleLog(innerPath + "/BookFile/book_" + threadName + "/breif_" + nodeZts.Attributes["name"].Value + ".mci" + ",lastPercentage:" + lastPercentage + ",lastbreifId:" + lastbreifId);

                                postState(2);
                            }
                            else
                            {
                                postState(getBookState());
                                return;
                            }
                        }
                        // Runs for skipped images too, because it sits outside the skip branch, so
                        // each list item costs at least 20 ms.
                        System.Threading.Thread.Sleep(20);
                        
                    }
                    // Same order as the entry-list path: completion state first, then the move
                    // into nativebooklist.
                    postState(5);
                    downloadDone();
                }
                catch (Exception ex)
                {
                    // Any failure on this path, including a single image, logs the exception and
                    // ends with state 10.
                    Utils.writeLog("downloadtj",ex.ToString());
                    postState(10);
                    return;
                }
            }
        }

      
     
        /// <summary>
        /// :更新数据库和应用等等
        /// nativebooklist,
        /// </summary>
        private void downloadDone()
        {
            // Looks up an existing local record by bookid. A non-zero sid means the book was
            // downloaded before, and its row is refreshed instead of a new one being added.
            string sql = "select sid from nativebooklist where bookid='" + bookId + "'";

            if (Utils.StrToInt(SQLiteDBHelper.ExecuteScalar(sql)) > 0)
            {
                // Refreshes the metadata from the download row and sets the dates to now. imgsrc
                // is cleared, and nativecid and ccatalogid are fixed to 1.
                sql = "update nativebooklist set imgsrc=@imgsrc,catalogid=@catalogid,version=@version,downloaddate=@downloaddate,updatedate=@updatedate,nativecid=@nativecid," +
                    " name=@name,typeid=@typeid,ccatalogid=@ccatalogid,size=@size,createdate=@createdate" +
                    " where bookid=@bookid";

                SQLiteParameter[] parameters = {
				            new SQLiteParameter("@imgsrc", ""),
                               new SQLiteParameter("@catalogid", oRowCurrent["catalogid"]),
                            new SQLiteParameter("@version", oRowCurrent["version"]),
                            new SQLiteParameter("@downloaddate", DateTime.Now),
                            new SQLiteParameter("@updatedate",DateTime.Now),
                            new SQLiteParameter("@nativecid", "1"),
                            new SQLiteParameter("@name", oRowCurrent["name"]),
                            new SQLiteParameter("@bookid", bookId),
                            new SQLiteParameter("@typeid", oRowCurrent["typeId"]),
                            new SQLiteParameter("@ccatalogid", 1),
                             new SQLiteParameter("@size", oRowCurrent["size"]),
                              new SQLiteParameter("@createdate", DateTime.Now),
				        };
                SQLiteDBHelper.ExecuteNonQuery(sql, parameters);
            }
            else
            {
                // The insert writes the same twelve columns as the update.
                sql = "insert into nativebooklist (imgsrc,catalogid,version,downloaddate,updatedate," +
                    "nativecid,name,bookid,typeid,ccatalogid,size,createdate" +
                    ") values (@imgsrc,@catalogid,@version,@downloaddate,@updatedate,@nativecid,@name,@bookid,@typeid,@ccatalogid,@size,@createdate)";

                SQLiteParameter[] parameters = {
				            new SQLiteParameter("@imgsrc", ""),
                               new SQLiteParameter("@catalogid", oRowCurrent["catalogid"]),
                            new SQLiteParameter("@version", oRowCurrent["version"]),
                            new SQLiteParameter("@downloaddate", DateTime.Now),
                            new SQLiteParameter("@updatedate",DateTime.Now),
                            new SQLiteParameter("@nativecid", "1"),
                            new SQLiteParameter("@name", oRowCurrent["name"]),
                            new SQLiteParameter("@bookid", bookId),
                            new SQLiteParameter("@typeid", oRowCurrent["typeId"]),
                            new SQLiteParameter("@ccatalogid", 1),
                             new SQLiteParameter("@size", oRowCurrent["size"]),
                              new SQLiteParameter("@createdate", DateTime.Now),
				        };
                // Only a new local book changes the side-panel counts, so re-downloading an
                // existing book does not count it twice.
                SQLiteDBHelper.ExecuteNonQuery(sql, parameters);
                //更新侧边栏数量
                Utils.changeNativeCount(0, 1, 1, 1);
            }
            // The in-memory local list is rebuilt from the database row just written. Rows[0]
            // relies on the update or insert above having produced that row.
            UtilsData.removeDataRow(bookId, Global.nativeBookTable);
            Global.nativeBookTable.Rows.Add(SQLiteDBHelper.ExecuteDataTable("select * from nativebooklist where bookid=" + bookId).Rows[0].ItemArray);
            // Removes the book from the in-memory queue and from downloadlist, so a finished book
            // is no longer resumable.
            UtilsData.removeDataRow(bookId, Global.downloadTable);
            SQLiteDBHelper.ExecuteNonQuery("delete from downloadlist where bookid='" + bookId + "'");
        }
        /// <summary>
        /// Persists state, percentage and resume marker for this book in downloadlist. postState
        /// calls it only for states other than 2, so running progress lives in memory until a stop,
        /// error or completion. The marker is passed as a parameter because it is free text.
        /// </summary>
        private void updateDataBase(int paramState)
        {
            string updateSql = "update downloadlist set state=" + paramState ;
            updateSql+= " ,percentage='"+ lastPercentage+"'";
            updateSql+= " ,last_breifId=@last_breifId";
            updateSql += " where bookid=" +bookId;
            SQLiteParameter[] parameters = {
                            new SQLiteParameter("@last_breifId", lastbreifId)
                        };
            SQLiteDBHelper.ExecuteNonQuery(updateSql, parameters);
        }
        /// <summary>
        /// 外部下载数据发送给界面上去显示
        /// </summary>
        /// <param name="paramState"></param>
        private void postState(int paramState) //post进行渲染
        {
            // 界面已请求停止(3)时进度不覆盖它, 停止由下一次检查报告
            if (paramState == 2 && getBookState() == 3) return;
            // The state is written into the shared row, so the next getBookState call, here or in
            // the UI, sees what was just posted.
            oRowCurrent["state"] = paramState;
            oRowCurrent["percentage"] = lastPercentage;
            oRowCurrent["last_breifId"] = lastbreifId;
            // Progress updates with an unchanged percentage and state 2 leave lastPostPercentage
            // as it was; the callback is made in both branches.
            if (paramState != 2 || lastPercentage != lastPostPercentage)
            {
                postDelegate(bookId, lastPercentage, paramState);
                lastPostPercentage = lastPercentage;
            }
            else
            {
                postDelegate(bookId, lastPercentage, paramState);
            }
            // Every state other than 2 (stopped, done, errors) is final for this thread. The
            // database is written before the queue pool is told the thread finished, so the next
            // queued book starts with this book's state already stored.
            if (paramState != 2)
            {
                updateDataBase(paramState);
                Global.queuePool.DidThreadFinish(bookId);
            }
        }
        /// <summary>
        /// Both paths are resolved to absolute form, and the folder gets a trailing separator so a
        /// sibling such as book_12x is not accepted as inside book_12. A name such as "../x.mci"
        /// resolves outside the folder and throws IOException; a valid name returns the unresolved
        /// bookDir/fileName. The comparison ignores case.
        /// </summary>
        private static string bookFilePath(string bookDir, string fileName)
        {
            string baseFull = Path.GetFullPath(bookDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(bookDir, fileName));
            if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("File name is outside the book folder: " + fileName);
            }
            return bookDir + "/" + fileName;
        }
        /// <summary>
        /// Reads the shared row's state on each call. The value 3 is the stop request that every
        /// loop checks.
        /// </summary>
        private int getBookState()
        {
            return Utils.StrToInt(oRowCurrent["state"]);
        }
        /// <summary>
        /// Forwards bookId, percentage and state to the callback set on the queue pool. When none
        /// is set the update is dropped. The callback runs on this download thread.
        /// </summary>
        private void postDelegate(object param1,object param2,object param3)
        {
            if (Global.queuePool.mainThread != null)
            {
                Global.queuePool.mainThread(param1, param2, param3);
            }
        }
    }
}
